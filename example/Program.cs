// The host example: plays Unity's part for the game here and no more. It registers the scenes, builds
// each scene's objects when it loads, steps frames at 1/50 s and reads the player's commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string start = null, script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--scene" && i + 1 < args.Length) start = args[++i];
			else script = args[i];
		}
		TextReader input = script == null ? Console.In : new StreamReader(script);
		var game = new Game();
		game.Start(start);
		string line;
		while ((line = input.ReadLine()) != null)
			if (!game.Run(line)) break;
		return 0;
	}
}

/// <summary>The running game: scenes registered, frames stepped, commands carried out.</summary>
public class Game
{
	public const float Frame = 0.02f;
	int frames;
	/// <summary>Where the run's lines go (standard output unless a test takes them).</summary>
	public Action<string> Output = Console.WriteLine;

	public void Start(string scene)
	{
		Host.Reset();
		Host.Output = line => Output("[" + (frames * Frame).ToString("F2", CultureInfo.InvariantCulture) + "] " + line);
		Scenes.Register();
		Host.LoadScene(scene ?? "Intro");
	}

	public void Step(int count = 1)
	{
		for (int i = 0; i < count; i++) { frames++; Host.Step(); }
	}

	public void Wait(float seconds) { Step(Mathf.Max(1, Mathf.RoundToInt(seconds / Frame))); }

	GameObject Named(string path)
	{
		GameObject go = Host.FindAny(path);
		if (go == null) Host.Print("no object " + path);
		return go;
	}

	static Vector3 ScreenOf(GameObject go)
	{
		Camera cam = Camera.main;
		return cam ? cam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
	}

	/// <summary>Carries out one command; false when the run should end.</summary>
	public bool Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
		GameObject go;
		switch (w[0])
		{
			case "quit": return false;
			case "load": Host.LoadScene(arg); break;
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "click":
				if ((go = Named(arg)) == null) break;
				Input.mousePosition = ScreenOf(go);
				Input.PressMouse();
				Host.Send(go, "OnMouseDown");
				Step();
				Host.Send(go, "OnMouseUp");
				Step();
				break;
			case "down": case "up": case "enter": case "exit":
				if ((go = Named(arg)) == null) break;
				if (w[0] == "down") Input.PressMouse();
				Host.Send(go, "OnMouse" + char.ToUpper(w[0][0]) + w[0].Substring(1));
				Step();
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
				Step();
				break;
			case "drag":
				int to = Array.IndexOf(w, "to");
				GameObject from = Named(string.Join(" ", w.Skip(1).Take(to - 1))), target = Named(string.Join(" ", w.Skip(to + 1)));
				if (from == null || target == null) break;
				Vector3 a = ScreenOf(from), b = ScreenOf(target);
				Input.mousePosition = a;
				Input.PressMouse();
				Host.Send(from, "OnMouseDown");
				for (int i = 1; i <= 10; i++)
				{
					Input.mousePosition = Vector3.Lerp(a, b, i / 10f);
					Host.Send(from, "OnMouseDrag");
					Step();
				}
				Host.Send(from, "OnMouseUp");
				Step();
				break;
			case "key":
				if (Enum.TryParse(arg, out KeyCode key)) Input.PressKey(key);
				else Input.PressButton(arg);
				Step();
				break;
			case "axis": Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
			case "hit":
				GameObject first = Named(w[1]), second = Named(w[2]);
				if (first == null || second == null) break;
				// With a trigger collider on either side the physics engine reports a trigger entry instead.
				if ((first.collider && first.collider.isTrigger) || (second.collider && second.collider.isTrigger))
				{
					Host.Send(first, "OnTriggerEnter", second.collider);
					Host.Send(second, "OnTriggerEnter", first.collider);
				}
				else
				{
					Host.Send(first, "OnCollisionEnter", new Collision(second));
					Host.Send(second, "OnCollisionEnter", new Collision(first));
				}
				Step();
				break;
			case "show":
				if ((go = Named(arg)) != null) Host.Print(Describe(go));
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All()) Host.Print("pref " + kv.Key + " = " + kv.Value);
				break;
			default: Host.Print("unknown command " + w[0]); break;
		}
		return true;
	}

	public static string Describe(GameObject go)
	{
		string s = Host.PathOf(go) + ": " + (go.activeInHierarchy ? "active" : "inactive")
			+ " position " + go.transform.position + " scale " + go.transform.localScale;
		if (go.tag != "Untagged") s += " tag " + go.tag;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm) s += " text \"" + tm.text + "\"";
		if (go.guiText) s += " text \"" + go.guiText.text + "\"";
		if (go.guiTexture) s += " colour " + go.guiTexture.color + (go.guiTexture.texture ? " texture " + go.guiTexture.texture.name : "");
		if (go.renderer && go.renderer.sharedMaterial)
		{
			Material m = go.renderer.sharedMaterials.Length > 0 ? go.renderer.material : null;
			if (m) s += " colour " + m.color + (m.mainTexture ? " texture " + m.mainTexture.name : "");
		}
		return s;
	}
}
