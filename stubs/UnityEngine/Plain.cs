// Stand-in for the Unity engine (plain state holders): renderers, materials, textures, meshes, text and GUI
// elements, audio, particles, immediate GUI, gizmos, rigidbodies, colliders, joints and contact data.
// Nothing here draws, sounds or simulates; state is kept so the game's code runs, and a few changes are
// printed through Host.Print so a run can be followed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PlainHelp
	{
		internal static string PathOf(Component c) { GameObject go = c.gameObject; return ReferenceEquals(go, null) ? "(detached)" : Host.PathOf(go); }
		internal static string NameOf(Object o) { return o == null ? "(none)" : o.name; }
	}

	// ---- Rendering ----

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> cache = new Dictionary<string, Shader>();
		Shader(string name) { this.name = name; }
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!cache.TryGetValue(name, out s) || s == null) cache[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		internal int? owner;	// instance id of the renderer/GUIText that made this copy for itself
		int queue = -1;
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; name = ""; }
		internal Material(Material source)
		{
			shader = source.shader; color = source.color; mainTexture = source.mainTexture; queue = source.queue;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name;
		}
		// -1 means the shader's queue: 3000 for transparent shaders, 2000 otherwise.
		public int renderQueue {
			get { return queue >= 0 ? queue : (shader != null && shader.name.StartsWith("Transparent") ? 3000 : 2000); }
			set { queue = value; }
		}
		// The copy a renderer makes of a shared material the first time `material` is read.
		internal static Material InstanceFor(Material m, Object user)
		{
			if (m == null || m.owner == user.GetInstanceID()) return m;
			Material c = new Material(m);
			if (!c.name.EndsWith(" (Instance)")) c.name += " (Instance)";
			c.owner = user.GetInstanceID();
			return c;
		}
	}

	public class Renderer : Component
	{
		// Never changed in place (Instantiate copies the field, so clones may share the array).
		Material[] mats = new Material[0];

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { Material[] a = (Material[])(mats.Length > 0 ? mats.Clone() : new Material[1]); a[0] = value; mats = a; }
		}
		public Material[] sharedMaterials {
			get { return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
		// Reading `material` gives this renderer its own copy of the first material (kept and reused);
		// a clone made by Instantiate has another instance id, so it makes its own copy in turn.
		public Material material {
			get {
				if (mats.Length == 0) return null;
				Material m = Material.InstanceFor(mats[0], this);
				if (!ReferenceEquals(m, mats[0])) { Material[] a = (Material[])mats.Clone(); a[0] = m; mats = a; }
				return m;
			}
			set { sharedMaterial = value; }
		}
		public Material[] materials {
			get {
				Material[] a = new Material[mats.Length];
				bool changed = false;
				for (int i = 0; i < a.Length; i++) { a[i] = Material.InstanceFor(mats[i], this); changed |= !ReferenceEquals(a[i], mats[i]); }
				if (changed) mats = a;
				return (Material[])a.Clone();
			}
		}
		// World axis-aligned box around the mesh (the MeshFilter's, else a unit cube at the origin).
		public Bounds bounds {
			get {
				MeshFilter mf = GetComponent<MeshFilter>();
				Mesh mesh = mf != null ? mf.sharedMesh : null;
				Bounds local = mesh != null && mesh.vertexCount > 0 ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 mn = local.min, mx = local.max;
				Bounds b = new Bounds(transform.TransformPoint(mn), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public enum FilterMode { Point, Bilinear }

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
		// Lays the textures side by side in one row, `padding` pixels apart, resizes this texture to
		// hold them and gives each one's place in 0..1 coordinates. A null entry takes no room.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int n = textures.Length, total = 0, tall = 0;
			int[] x = new int[n];
			for (int i = 0; i < n; i++) {
				if (i > 0) total += padding;
				x[i] = total;
				if (textures[i] != null) { total += textures[i].width; tall = Math.Max(tall, textures[i].height); }
			}
			width = Math.Max(total, 1); height = Math.Max(tall, 1);
			Rect[] r = new Rect[n];
			for (int i = 0; i < n; i++) {
				Texture2D t = textures[i];
				r[i] = new Rect((float)x[i] / width, 0f, t != null ? (float)t.width / width : 0f, t != null ? (float)t.height / height : 0f);
			}
			return r;
		}
	}

	public class Mesh : Object
	{
		internal int? owner;	// instance id of the MeshFilter that made this copy for itself
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Vector4[] tans = new Vector4[0];
		int[] tris = new int[0];
		public Bounds bounds;
		public Mesh() { name = ""; }
		internal Mesh(Mesh m)
		{
			verts = m.verts; norms = m.norms; uvs = m.uvs; tans = m.tans; tris = m.tris; bounds = m.bounds;
			name = m.name.EndsWith(" Instance") ? m.name : m.name + " Instance";
		}
		internal int vertexCount { get { return verts.Length; } }
		// Like Unity, the arrays are copied in and out, so editing a returned array changes nothing.
		// Setting vertices or triangles recalculates the bounds, as in Unity.
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = Copy(value); } }
		public Vector4[] tangents { get { return (Vector4[])tans.Clone(); } set { tans = Copy(value); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = Copy(value); RecalculateBounds(); } }
		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public void Clear()
		{
			verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; tans = new Vector4[0]; tris = new int[0];
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		}
		public void Optimize() { }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Bounds b = new Bounds(verts[0], Vector3.zero);
			for (int i = 1; i < verts.Length; i++) b.Encapsulate(verts[i]);
			bounds = b;
		}
		// Each vertex gets the normalized sum of the (area-weighted) normals of the triangles using it.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[verts.Length];
			for (int t = 0; t + 2 < tris.Length; t += 3) {
				int a = tris[t], b = tris[t + 1], c = tris[t + 2];
				if (a < 0 || b < 0 || c < 0 || a >= n.Length || b >= n.Length || c >= n.Length) continue;
				Vector3 f = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		// Reading `mesh` gives this filter its own copy of the shared mesh (kept and reused); a clone
		// made by Instantiate has another instance id, so it makes its own copy in turn.
		public Mesh mesh {
			get {
				if (sharedMesh == null || sharedMesh.owner == GetInstanceID()) return sharedMesh;
				Mesh m = new Mesh(sharedMesh);
				m.owner = GetInstanceID();
				return sharedMesh = m;
			}
			set { sharedMesh = value; }
		}
	}

	// ---- Text and GUI elements ----

	public class TextMesh : Component
	{
		string txt = "";
		public string text {
			get { return txt; }
			set { if (value != txt) { txt = value; Host.Print($"text {PlainHelp.PathOf(this)}: \"{value}\""); } }
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		string txt = "";
		Material mat;
		public string text {
			get { return txt; }
			set { if (value != txt) { txt = value; Host.Print($"text {PlainHelp.PathOf(this)}: \"{value}\""); } }
		}
		// A white material of this element's own, made on the first read (and again for a clone).
		public Material material {
			get {
				if (mat == null) { mat = new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material" }; mat.owner = GetInstanceID(); }
				return mat = Material.InstanceFor(mat, this);
			}
		}
	}

	public class GUITexture : GUIElement
	{
		Texture tex;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture {
			get { return tex; }
			set { if (!ReferenceEquals(value, tex)) { tex = value; Host.Print($"texture {PlainHelp.PathOf(this)}: {PlainHelp.NameOf(value)}"); } }
		}
	}

	// ---- Audio and particles ----

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float time;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; Host.Print($"play {PlainHelp.NameOf(clip)} on {PlainHelp.PathOf(this)}"); }
		public void Pause() { isPlaying = false; Host.Print($"pause {PlainHelp.NameOf(clip)} on {PlainHelp.PathOf(this)}"); }
		public void PlayOneShot(AudioClip clip) { Host.Print($"play one shot {PlainHelp.NameOf(clip)} on {PlainHelp.PathOf(this)}"); }
	}

	public class ParticleEmitter : Component
	{
		bool on;
		public bool emit {
			get { return on; }
			set { if (value != on) { on = value; Host.Print($"emit {PlainHelp.PathOf(this)}: {(value ? "on" : "off")}"); } }
		}
	}

	// ---- Immediate-mode GUI (draws nothing; label texts are kept for the frame) ----

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public bool wordWrap;
		internal GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			normal = new GUIStyleState { background = other.normal.background };
			alignment = other.alignment; wordWrap = other.wordWrap;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { alignment = TextAnchor.UpperCenter };
		public GUIStyle label = new GUIStyle { wordWrap = true };
		public GUIStyle textArea = new GUIStyle { wordWrap = true };
	}

	public sealed class GUILayoutOption
	{
		internal readonly string kind; internal readonly object value;
		internal GUILayoutOption(string kind, object value) { this.kind = kind; this.value = value; }
	}

	public static class GUI
	{
		static GUISkin sk;
		// Texts of the labels drawn this frame (the host clears it each frame).
		public static List<string> labels = new List<string>();
		public static GUISkin skin { get { return sk ?? (sk = new GUISkin { name = "GameSkin" }); } }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void Label(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { if (!string.IsNullOrEmpty(text)) GUI.labels.Add(text); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	// ---- Physics state (no simulation here) ----

	public enum ForceMode { Force = 0, Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		// Velocity change a force gives in one physics step (no integration of position).
		Vector3 Change(Vector3 f, ForceMode mode) { return mode == ForceMode.Impulse ? f / mass : f / mass * Time.fixedDeltaTime; }
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += Change(torque, ForceMode.Force); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor = Vector3.zero;
		public Vector3 axis = Vector3.right;
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public class FixedJoint : Joint { }

	public class HingeJoint : Joint
	{
		public JointMotor motor;
		public bool useMotor;
	}

	// Contact data; the host builds these when it delivers a contact.
	public class Collision
	{
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; private set; }
		public Vector3 moveDirection { get; private set; }
		public Vector3 normal { get; private set; }
	}
}
