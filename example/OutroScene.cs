// Scene 5, Outro: what OutroManager, CharacterCube and WantedObject look up, with the toolkit's sprites
// and movement on the cubes, the 2D camera, the music, the locale on the manager's object and the Skip button.
using UnityEngine;

public static class OutroScene
{
	public static void Build()
	{
		GameObject manager = Kit.Obj("OutroManager");
		Kit.Add<LocaleManager>(manager);
		Kit.Add<OutroManager>(manager);

		TitleScene.BuildMusicManager();

		Kit.Add<GUIText>(Kit.Obj("DialogText", 0.5f, 0.85f));
		IntroScene.SkipButton();
		GameObject dummy = Kit.Obj("Dummy", 0, 3, 0);

		IntroScene.CutsceneCamera(dummy);

		// The ground the cubes' controllers stand on (top at y 0).
		Kit.Add<BoxCollider>(Kit.Obj("Floor", 0, -0.5f, 0), "size", new Vector3(60, 1, 10));

		for (int i = 1; i <= 4; i++)
		{
			GameObject crowd = Kit.Obj("OtherCubes" + i, i <= 2 ? -9 + 2 * i : 1 + 2 * i, 0, 2);
			Kit.Add<MeshRenderer>(crowd).sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = crowd.name, mainTexture = Kit.Tex("Outro/" + crowd.name) };
		}

		Cube("WhiteCube", -3, 1, "InjuredIdle", "TalkInjured", "GetHappy", "HappyIdle");
		Cube("BlackCube", -1, 0, "InjuredIdle", "TalkInjured", "GetHappy", "HappyIdle");
		GameObject pink = Cube("PinkCube", 10, 0, "Idle", "Walk", "Look", "Talk", "GetHappy", "HappyIdle");
		Kit.Add<CharacterController>(pink, "center", new Vector3(0, 1, 0), "radius", 1f);
		Kit.Add<Character2DMovement>(pink, "speed", 2f, "canControl", false);

		GameObject wanted = Kit.Obj("WantedObject", 0, 5, 0);
		Sprite(wanted, false, Clip("WantedObject", "Object1", 4), Clip("WantedObject", "Object2", 4));
		Kit.Add<WantedObject>(wanted);
		Kit.Add<ParticleEmitter>(Kit.Obj("WantedObject/Sparkles"), "on", true);
	}

	/// <summary>A cutscene cube: its sprite (first clip playing), then CharacterCube.</summary>
	static GameObject Cube(string name, float x, float z, params string[] clips)
	{
		GameObject go = Kit.Obj(name, x, 0, z);
		var list = new SpriteAnimationClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
			list[i] = clips[i] == "Walk" ? Clip(name, "Walk", 10)
				: clips[i] == "GetHappy" ? Clip(name, "GetHappy", 6, 1) : Clip(name, clips[i], 4);
		Sprite(go, true, list);
		Kit.Add<CharacterCube>(go);
		return go;
	}

	static void Sprite(GameObject go, bool playOnStart, params SpriteAnimationClip[] clips)
	{
		Kit.Add<AnimaMultiSprite>(go, "size", new Vector2(2, 2), "plane", SpritePlane.XY, "anchor", SpriteAnchor.LowerCenter,
			"spriteAnimationClips", clips, "playOnStart", playOnStart);
	}

	/// <summary>A clip of blank frames at 10 frames a second (loop -1: without end).</summary>
	static SpriteAnimationClip Clip(string owner, string name, int frames, int loop = -1)
	{
		var textures = new Texture2D[frames];
		for (int i = 0; i < frames; i++) textures[i] = Kit.Tex(owner + "/" + name + (i + 1));
		return new SpriteAnimationClip { AnimationClipName = name, Framerate = 10, Loop = loop, Textures = textures };
	}
}
