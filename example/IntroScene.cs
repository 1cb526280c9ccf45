// The Intro scene (build index 0): what IntroManager, CharacterCube, WantedObject and the toolkit's
// sprite, movement, camera and background scripts look up, with the fields the scene sets.
using System.Linq;
using UnityEngine;

public static class IntroScene
{
	/// <summary>The scene's IntroManager.enableSiteLock (false, the code's default, unless a run sets it).</summary>
	public static bool EnableSiteLock;

	public static void Build()
	{
		// The play area: Character2DMovement and Camera2D look it up by type; its generated walls
		// are the ground the cubes walk on (y 0).
		Kit.Add<GameBounds>(Kit.Obj("GameBounds"), "bounds", new Vector2(40, 12), "anchor", SpriteAnchor.LowerCenter);
		GameObject dummy = Kit.Obj("Dummy", 0, 6, 0);
		GameObject cam = CutsceneCamera(dummy);

		TitleScene.BuildMusicManager();
		GameObject manager = Kit.Obj("IntroManager");
		Kit.Add<LocaleManager>(manager);
		Kit.Add<IntroManager>(manager, "enableSiteLock", EnableSiteLock);

		Kit.Add<GUIText>(Kit.Obj("DialogText", 0.5f, 0.2f, 0));
		Gui("Logo", 0.5f, 0.6f, 0, 0);
		Gui("BraroMex", 100, 100, 0, 1);
		SkipButton();

		Cube("WhiteCube", -9, 1);
		Cube("BlackCube", 9, -1);
		GameObject wanted = Walker("WantedObject", 16, 4, Clips("WantedObject", ("Object1", 2), ("Object2", 2)));
		Kit.Add<WantedObject>(wanted);
		Kit.Add<ParticleEmitter>(Kit.Obj("WantedObject/Sparkles"));

		GameObject bgk = Kit.Visual(Kit.Obj("BGKIntro", 0, 6, 10), "Intro/bgkIntro");
		bgk.transform.localScale = new Vector3(40, 12, 1);
		Kit.Add<CineBackground>(bgk, "referenceCamera", cam.camera);

		Gui("CubesFront", 0.5f, 0.5f, 0, 0);
		Gui("CubesFront/Bgk", 0, 0, 0, 0);
		Gui("Cube1", 0.175f, 1.5f, -1, 1);
		Gui("Cube2", 0.825f, 1.5f, -1, 1);
	}

	/// <summary>The cutscenes' "Skip" (its label in the locale's language): loads the title.</summary>
	public static void SkipButton()
	{
		GameObject skip = Kit.Obj("Skip", 0.9f, 0.05f, 0);
		skip.tag = "Text";
		Kit.Add<GUIText>(skip);
		Kit.Add<LevelLoader>(skip, "level", "TitleScreen", "takeYourtime", true);
		Kit.Add<SkipSceneButton>(skip);
	}

	/// <summary>The main camera of the cutscenes: size 6, its Camera2D following the target.</summary>
	public static GameObject CutsceneCamera(GameObject target)
	{
		GameObject cam = Kit.MainCamera(0, target.transform.position.y, -15, 6);
		Kit.Add<Camera2D>(cam, "target", target.transform,
			"movementVars", new Camera2DMovementVariables { FollowtargetY = true },
			"positionVars", new Camera2DPositionVariables { Heightoffset = 0 });
		return cam;
	}

	/// <summary>A GUITexture (viewport position) with the given alpha.</summary>
	static void Gui(string path, float x, float y, float z, float alpha)
	{
		Kit.Add<GUITexture>(Kit.Obj(path, x, y, z), "color", new Color(1, 1, 1, alpha));
	}

	static void Cube(string name, float x, float facing)
	{
		GameObject cube = Walker(name, x, 1.5f, Clips(name, ("Idle", 2), ("Walk", 10), ("WalkMad", 10), ("TalkHappy", 2),
			("TalkMad", 2), ("TurnAround", 4), ("TurnBackAround", 4), ("GetMad", 2)));
		cube.transform.localScale = new Vector3(facing, 1, 1);
		Kit.Add<CharacterCube>(cube);
	}

	/// <summary>A sprite standing on the ground, moved by scripts only: with canControl on, Character2DMovement
	/// would overwrite their MoveLeft/MoveRight with the player's axis every frame.</summary>
	static GameObject Walker(string name, float x, float speed, SpriteAnimationClip[] clips)
	{
		GameObject go = Kit.Obj(name, x, 0.5f, 0);
		Kit.Add<AnimaMultiSprite>(go, "spriteAnimationClips", clips);
		Kit.Add<CharacterController>(go, "height", 1f);
		Kit.Add<Character2DMovement>(go, "speed", speed, "canControl", false);
		return go;
	}

	static SpriteAnimationClip[] Clips(string owner, params (string name, int frames)[] clips)
	{
		return clips.Select(c => new SpriteAnimationClip
		{
			AnimationClipName = c.name,
			Textures = Enumerable.Range(1, c.frames).Select(i => Kit.Tex(owner + "/" + c.name + i)).ToArray()
		}).ToArray();
	}
}
