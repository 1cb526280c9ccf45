// The host example's scene-building helpers: objects at a path, components with their serialized fields.
using System;
using UnityEngine;

public static class Kit
{
	/// <summary>The object at a path ("GUI/Round"), made with its missing parents; local position given.</summary>
	public static GameObject Obj(string path, float x = 0, float y = 0, float z = 0)
	{
		int slash = path.LastIndexOf('/');
		Transform parent = slash < 0 ? null : (Host.FindAny(path.Substring(0, slash)) ?? Obj(path.Substring(0, slash))).transform;
		var go = new GameObject(path.Substring(slash + 1));
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Adds a component and sets its fields, serialized or not, as the scene file would.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2) Host.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>A visible object: a renderer with its own material (colour white) and a box collider.</summary>
	public static GameObject Visual(GameObject go, string texture = null)
	{
		var r = Add<MeshRenderer>(go);
		r.sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = go.name };
		if (texture != null) r.sharedMaterial.mainTexture = Tex(texture);
		Add<BoxCollider>(go);
		return go;
	}

	/// <summary>A label tagged "Text" (so LocaleManager's ChangeLanguage reaches it) with a TextMesh.</summary>
	public static GameObject Label(string path, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Visual(Obj(path, x, y, z));
		go.tag = "Text";
		Add<TextMesh>(go);
		return go;
	}

	/// <summary>The camera the player sees through (tagged MainCamera), looking down z at an orthographic size.</summary>
	public static GameObject MainCamera(float x, float y, float z, float size = 5)
	{
		GameObject cam = Obj("Main Camera", x, y, z);
		cam.tag = "MainCamera";
		Add<Camera>(cam, "orthographicSize", size);
		return cam;
	}

	public static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>An object kept out of the scene, for the scripts to Instantiate.</summary>
	public static GameObject Prefab(GameObject go) { return Host.Prefab(go); }
}
