using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A run of the host example with its output kept and its own PlayerPrefs folder.</summary>
public class GameRun
{
	public readonly List<string> Lines = new List<string>();
	public readonly Game Game = new Game();

	public GameRun(string scene, bool keepPrefs = false)
	{
		PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "GameTests", System.Environment.ProcessId.ToString());
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Kongregate.Submitted.Clear();
		Game.Output = Lines.Add;
		Game.Start(scene);
	}

	public GameRun Do(params string[] commands)
	{
		foreach (string c in commands) Game.Run(c);
		return this;
	}

	// The title's sections and the button that raises each (the rest of the way starts at Main).
	static readonly Dictionary<string, string> Raiser = new Dictionary<string, string> {
		["VS"] = "Main/VSModeButton", ["Difficulty"] = "VS/VSCPUButton", ["ArcadeOptions"] = "Main/ArcadeModeButton", ["Options"] = "Main/OptionsButton" };

	/// <summary>On a new title, raises the button's section as a player would, then clicks the button.</summary>
	public GameRun Menu(string button)
	{
		string section = button.Split('/')[0];
		if (Raiser.TryGetValue(section, out string by)) Menu(by).Do("wait 2");
		else Do("wait 5");
		return Do("click " + button);
	}

	public GameObject Find(string path) { return Host.FindAny(path); }

	/// <summary>The output lines that contain the text, in order.</summary>
	public List<string> Seen(string text) { return Lines.Where(l => l.Contains(text)).ToList(); }

	public void Saw(string text) { Assert.True(Seen(text).Count > 0, "no line with: " + text + "\n" + string.Join("\n", Lines.TakeLast(40))); }
}
