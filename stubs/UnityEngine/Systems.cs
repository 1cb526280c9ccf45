// Stand-in for the Unity engine: input set by the host, PlayerPrefs in a file, Resources, layers,
// the camera's orthographic conversions, the character controller and the plain physics queries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Space, UpArrow, RightControl, W }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static bool mouseDown;
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		/// <summary>
		/// Only button 0 can read as pressed in this stub; Unity reports the right and middle
		/// buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		// Host side: what the player does. Presses last one frame; axes hold until changed.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
		public static void PressMouse() { mouseDown = true; }
		internal static void EndFrame() { keysDown.Clear(); buttonsDown.Clear(); mouseDown = false; }
		internal static void Reset() { EndFrame(); axes.Clear(); mousePosition = Vector3.zero; }
	}

	/// <summary>Saved in a text file (one key a line) that survives runs; its folder is settable.</summary>
	public static class PlayerPrefs
	{
		static string folder = Directory.GetCurrentDirectory();
		static Dictionary<string, string> values;

		public static string Folder { get { return folder; } set { folder = value; values = null; } }
		static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		/// <summary>
		/// Every set or delete rewrites the whole file at once, whereas Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		static void Write(string key, string value)
		{
			Values[key] = value;
			Save();
		}
		internal static void Save()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Write(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			// Values are kept as text, so a key set with SetString whose text parses as an integer
			// is read here, where Unity returns the default.
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>Every key and value, for the host's `prefs` command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All() { return Values.OrderBy(kv => kv.Key, StringComparer.Ordinal); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Text assets from the project's Resources folders; textures and clips are blank placeholders.</summary>
	public static class Resources
	{
		internal static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)))
					? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			// Any texture or clip path gives a new placeholder even when no such asset exists,
			// where Unity returns null.
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) return new Texture2D(64, 64) { name = path };
			if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
			return null;
		}
	}

	public static class LayerMask
	{
		static string[] names;
		static string[] Names
		{
			get
			{
				if (names != null) return names;
				names = new string[32];
				string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "layers.txt");
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Trim().Split(new[] { ' ' }, 2);
					if (parts.Length == 2 && int.TryParse(parts[0], out int i)) names[i] = parts[1].Trim();
				}
				return names;
			}
		}
		public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? Names[layer] ?? "" : ""; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.camera : null; } }
		public static Camera mainCamera { get { return main; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / (2 * orthographicSize * aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	[Flags] public enum CollisionFlags { None = 0, Below = 4 }

	/// <summary>Move translates; a downward move stops on the top of a solid box below (grounded).</summary>
	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public Vector3 center;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Only downward motion is tested, with one ray from the foot, so radius is unused and
		/// other moves pass through everything; Unity's controller collides and slides in all
		/// directions.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			if (motion.y < 0)
			{
				Vector3 foot = transform.TransformPoint(center) - Vector3.up * (height * 0.5f * transform.lossyScale.y);
				float ground = Physics.GroundBelow(foot, -motion.y, gameObject);
				if (ground >= 0) { motion.y = -ground; flags |= CollisionFlags.Below; }
			}
			transform.position = start + motion;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		/// <summary>
		/// No ignore flag is taken, so a pair can never collide again; Unity's overload with false
		/// restores it.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }
		internal static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			// Only box colliders are tested, and a ray starting inside a box hits it at distance
			// 0, while Unity tests every collider and skips those the ray starts inside.
			return Boxes().Any(b => (layerMask & (1 << b.gameObject.layer)) != 0 && Hit(b, origin, direction.normalized, distance) >= 0);
		}
		static IEnumerable<BoxCollider> Boxes()
		{
			return Engine.Scene().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b).ToList();
		}
		/// <summary>Distance along the ray to the box (in world units), or -1.</summary>
		static float Hit(BoxCollider box, Vector3 origin, Vector3 dir, float distance)
		{
			Transform t = box.transform;
			Vector3 o = t.InverseTransformPoint(origin), e = t.InverseTransformPoint(origin + dir * distance) - o;
			Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
			float near = 0, far = 1;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, ei = i == 0 ? e.x : i == 1 ? e.y : e.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Mathf.Abs(ei) < 1e-9f) { if (oi < lo || oi > hi) return -1; continue; }
				float a = (lo - oi) / ei, b = (hi - oi) / ei;
				if (a > b) { float s = a; a = b; b = s; }
				near = Mathf.Max(near, a); far = Mathf.Min(far, b);
				if (near > far) return -1;
			}
			return near * distance;
		}
		/// <summary>How far down the nearest solid box lies under a point, within the distance, or -1.</summary>
		internal static float GroundBelow(Vector3 foot, float distance, GameObject self)
		{
			float best = -1;
			foreach (var b in Boxes())
			{
				if (b.isTrigger || b.gameObject == self || GetIgnoreLayerCollision(b.gameObject.layer, self.layer)) continue;
				float d = Hit(b, foot, Vector3.down, distance);
				if (d >= 0 && (best < 0 || d < best)) best = d;
			}
			return best;
		}

		/// <summary>A physics step: joints whose break limit has fallen to zero break.</summary>
		internal static void Step()
		{
			foreach (var j in Engine.Scene().SelectMany(g => g.components.OfType<Joint>()).ToList())
				if (j && (j.breakForce <= 0 || j.breakTorque <= 0))
				{
					j.gameObject.SendMessage("OnJointBreak", j.breakForce, SendMessageOptions.DontRequireReceiver);
					Object.DestroyImmediate(j);
				}
		}
	}
}
