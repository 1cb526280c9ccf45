// The host example: plays Unity's part for the game here and no more. It registers the scenes, builds
// each scene's objects when it loads, steps frames at 1/50 s and reads the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// "--scene name" picks the start scene. Any other argument is taken as the command script, and
	/// a later one replaces an earlier one.
	/// </summary>
	public static int Main(string[] args)
	{
		string start = null, script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--scene" && i + 1 < args.Length) start = args[++i];
			else script = args[i];
		}
		// Without a script, commands come from standard input.
		TextReader input = script == null ? Console.In : new StreamReader(script);
		var game = new Game();
		game.Start(start);
		string line;
		// Commands run until the input ends or a command returns false ("quit").
		while ((line = input.ReadLine()) != null)
			if (!game.Run(line)) break;
		return 0;
	}
}

/// <summary>The running game: scenes registered, frames stepped, commands carried out.</summary>
public class Game
{
	/// <summary>
	/// Each step stands for 1/50 s of game time.
	/// </summary>
	public const float Frame = 0.02f;
	int frames;
	/// <summary>Where the run's lines go (standard output unless a test takes them).</summary>
	public Action<string> Output = Console.WriteLine;

	public void Start(string scene)
	{
		Host.Reset();
		// Every line is stamped with the game time, frames * Frame, to two decimals with a dot.
		// After 125 frames, for example, the stamp is "[2.50]".
		Host.Output = line => Output("[" + (frames * Frame).ToString("F2", CultureInfo.InvariantCulture) + "] " + line);
		Scenes.Register();
		Host.LoadScene(scene ?? "Intro");
	}

	public void Step(int count = 1)
	{
		// The counter rises before Host.Step, so anything printed during a frame carries that
		// frame's time.
		for (int i = 0; i < count; i++) { frames++; Host.Step(); }
	}

	/// <summary>
	/// Waits of at least one frame: 0.1 s gives 5 steps, and 0.001 s rounds to 0 but still steps
	/// once.
	/// </summary>
	public void Wait(float seconds) { Step(Mathf.Max(1, Mathf.RoundToInt(seconds / Frame))); }

	/// <summary>The objects of a path in creation order; a path ending in #N gives the N-th alone.</summary>
	static List<GameObject> All(string path)
	{
		// A '#' must follow at least one character, and the suffix must parse as a number.
		// Otherwise the whole text stays the path and n stays 0, which returns every match.
		int hash = path.LastIndexOf('#'), n = 0;
		if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
		List<GameObject> all = Host.FindAll(path);
		// "Box#3" yields the third match only, and an N past the end yields an empty list.
		return n > 0 ? all.Skip(n - 1).Take(1).ToList() : all;
	}

	GameObject Named(string path)
	{
		GameObject go = All(path).FirstOrDefault();
		if (go == null) Host.Print("no object " + path);
		return go;
	}

	/// <summary>The object at a path if a player could reach it: active and in view.</summary>
	GameObject Reachable(string path)
	{
		GameObject go = Named(path);
		if (go == null || InView(go)) return go;
		Host.Print(path + " is out of view");
		return null;
	}

	/// <summary>Active, and inside the screen: a GUIText's or GUITexture's position is a viewport point,
	/// a world object's is seen through the main camera.</summary>
	static bool InView(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Vector3 p = go.transform.position;
		// GUIText and GUITexture positions are already viewport fractions. Everything else is
		// projected through the main camera, and without one the object counts as out of view.
		if (!go.guiText && !go.guiTexture)
		{
			Camera cam = Camera.main;
			if (!cam) return false;
			p = cam.WorldToViewportPoint(p);
		}
		return p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static Vector3 ScreenOf(GameObject go)
	{
		Camera cam = Camera.main;
		return cam ? cam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
	}

	/// <summary>Carries out one command; false when the run should end.</summary>
	public bool Run(string line)
	{
		// The line is split on any whitespace. The rest of the line after the command word is
		// rejoined with single spaces as its argument.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with '#' are skipped.
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
		GameObject go;
		switch (w[0])
		{
			case "quit": return false;
			case "load": Host.LoadScene(arg); break;
			case "wait": Wait(Number(arg)); break;
			case "click":
				if ((go = Reachable(arg)) == null) break;
				// A click takes two frames: the press is sent, a frame steps, then the release is
				// sent and another frame steps.
				Input.mousePosition = ScreenOf(go);
				Input.PressMouse();
				Host.Send(go, "OnMouseDown");
				Step();
				Host.Send(go, "OnMouseUp");
				Step();
				break;
			case "down": case "up": case "enter": case "exit":
				if ((go = Reachable(arg)) == null) break;
				if (w[0] == "down") Input.PressMouse();
				// The message is built from the command word, so "down" becomes OnMouseDown and
				// "enter" becomes OnMouseEnter. Only "down" presses the mouse button.
				Host.Send(go, "OnMouse" + char.ToUpper(w[0][0]) + w[0].Substring(1));
				Step();
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				Step();
				break;
			case "drag":
				// The syntax is "drag A to B". The words between "drag" and "to" name the source,
				// and the words after "to" name the target.
				int to = Array.IndexOf(w, "to");
				// The target is looked up only when the source was found.
				GameObject from = Reachable(string.Join(" ", w.Skip(1).Take(to - 1))), target = from ? Reachable(string.Join(" ", w.Skip(to + 1))) : null;
				if (target == null) break;
				Vector3 a = ScreenOf(from), b = ScreenOf(target);
				Input.mousePosition = a;
				Input.PressMouse();
				Host.Send(from, "OnMouseDown");
				// The pointer moves in ten equal steps from a to b, one OnMouseDrag and one frame
				// each, so the tenth drag lands exactly on b. With the release, a drag takes 11
				// frames.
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
				// A KeyCode name presses that key. Any other text is pressed as a named button.
				if (Enum.TryParse(arg, out KeyCode key)) Input.PressKey(key);
				else Input.PressButton(arg);
				Step();
				break;
			// Setting an axis steps no frame.
			case "axis": Input.SetAxis(w[1], Number(w[2])); break;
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
					// Each side receives its own Collision built from the other object.
					Host.Send(first, "OnCollisionEnter", new Collision(second));
					Host.Send(second, "OnCollisionEnter", new Collision(first));
				}
				Step();
				break;
			case "move":
				if ((go = Named(w[1])) == null) break;
				go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				Step();
				break;
			case "send":
				if ((go = Named(w[1])) == null) break;
				object value = null;
				// The value is tried as an int, then as a float, else taken as the rest of the
				// line. "3" sends 3, "2.5" sends 2.5f and "hi there" sends the string. With no
				// fourth word the value is null.
				if (w.Length > 3) value = int.TryParse(w[3], out int whole) ? whole
					: float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float real) ? real : (object)string.Join(" ", w.Skip(3));
				go.SendMessage(w[2], value, SendMessageOptions.RequireReceiver);
				Step();
				break;
			case "show":
				List<GameObject> shown = All(arg);
				if (shown.Count == 0) Host.Print("no object " + arg);
				// When several objects match, each line gets a #N mark matching the index All
				// accepts.
				for (int i = 0; i < shown.Count; i++) Host.Print(Describe(shown[i], shown.Count > 1 ? "#" + (i + 1) : ""));
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All()) Host.Print("pref " + kv.Key + " = " + kv.Value);
				break;
			default: Host.Print("unknown command " + w[0]); break;
		}
		return true;
	}

	/// <summary>What the jobs change on an object, read without changing it (no material copies made).</summary>
	public static string Describe(GameObject go, string mark = "")
	{
		Transform t = go.transform;
		string s = Host.PathOf(go) + mark + ": " + (go.activeInHierarchy ? "active" : "inactive")
			+ " position " + t.position + " scale " + t.localScale;
		// Rotation is printed only when it is not zero, and the tag only when it is not
		// "Untagged".
		if (t.eulerAngles != Vector3.zero) s += " rotation " + t.eulerAngles;
		s += " layer " + LayerMask.LayerToName(go.layer);
		if (go.tag != "Untagged") s += " tag " + go.tag;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm) s += " text \"" + tm.text + "\"";
		if (go.guiText)
		{
			// The colour comes from the GUIText's font material, read through Host.Get on its
			// "mat" field. It is white when there is none.
			Material font = (Material)Host.Get(go.guiText, "mat");
			s += " text \"" + go.guiText.text + "\" colour " + (font ? font.color : Color.white) + (go.guiText.enabled ? "" : " disabled");
		}
		if (go.guiTexture)
			s += " colour " + go.guiTexture.color + (go.guiTexture.texture ? " texture " + go.guiTexture.texture.name : "") + (go.guiTexture.enabled ? "" : " disabled");
		// This reads sharedMaterial, since Unity's renderer.material would make a per-object copy.
		Material m = go.renderer ? go.renderer.sharedMaterial : null;
		if (m)
		{
			s += " colour " + m.color + (m.mainTexture ? " texture " + m.mainTexture.name : "");
			Vector2 offset = m.mainTextureOffset;
			// The offset is printed to three decimals and only when it is not zero.
			if (offset != Vector2.zero) s += " offset (" + offset.x.ToString("F3", CultureInfo.InvariantCulture) + ", " + offset.y.ToString("F3", CultureInfo.InvariantCulture) + ")";
		}
		if (go.camera) s += " size " + go.camera.orthographicSize.ToString(CultureInfo.InvariantCulture);
		if (go.audio) s += " volume " + go.audio.volume.ToString(CultureInfo.InvariantCulture) + (go.audio.isPlaying ? " playing" : " not playing");
		if (go.rigidbody && go.rigidbody.velocity != Vector3.zero) s += " velocity " + go.rigidbody.velocity;
		HingeJoint hinge = go.GetComponent<HingeJoint>();
		if (hinge) s += " motor " + hinge.motor.targetVelocity.ToString(CultureInfo.InvariantCulture);
		AnimaMultiSprite sprite = go.GetComponent<AnimaMultiSprite>();
		// A clip is reported only when the sprite has clips.
		if (sprite && sprite.SpriteAnimationClips.Length > 0)
			s += " clip " + sprite.CurrentAnimationName + " frame " + sprite.CurrentAnimationFrame + " " + sprite.AnimationState;
		return s;
	}
}
