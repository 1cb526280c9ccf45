// The toolkit's own example scene (outside the build order, `load Toolkit`): each 001_part component
// placed once, as a user of the toolkit would, with only the objects they look up. A player walks a
// bounded level under a following camera over a scrolling background, past a tile map and a crate that
// moves a cell at a time, into a cutscene that talks, turns the camera, makes the player jump and fades.
using UnityEngine;

public static class ToolkitScene
{
	public static void Build()
	{
		GameObject player = Kit.Obj("Player", 4, 1, 0);
		player.tag = "Player";
		Kit.Add<AnimaMultiSprite>(player, "size", new Vector2(1, 2), "plane", SpritePlane.XY, "playOnStart", true,
			"spriteAnimationClips", new[] {
				Clip("Idle", 4, SpritePlayMode.PingPong, -1), Clip("Walk", 6, SpritePlayMode.Forward, -1),
				Clip("Blink", 3, SpritePlayMode.Backwards, -1), Clip("Wave", 3, SpritePlayMode.Forward, 2) });
		Kit.Add<Character2DMovement>(player);

		GameObject cam = Kit.MainCamera(4, 5, -15);
		Kit.Add<Camera2D>(cam, "target", player.transform);
		// Kit.Obj finds the parent by path, so this must come after the camera is made; built
		// earlier, it would create an empty "Main Camera" of its own to hang from. Its colour is
		// black with alpha 0, so the fade overlay starts invisible.
		Kit.Add<GUITexture>(Kit.Obj("Main Camera/CameraFade"), "color", new Color(0, 0, 0, 0));

		// The bounds match the background below: 40 by 20, anchored lower left at the origin, so
		// both cover x 0 to 40 and y 0 to 20.
		Kit.Add<GameBounds>(Kit.Obj("Level Bounds"), "bounds", new Vector2(40, 20), "anchor", SpriteAnchor.LowerLeft);

		GameObject background = Kit.Obj("Background", 0, 0, 10);
		Kit.Add<AnimaSingleSprite>(background, "spriteSize", new Vector2(40, 20), "spritePlane", SpritePlane.XY,
			"spriteAnchor", SpriteAnchor.LowerLeft, "spriteResolution", new SpriteResolution { X = 4, Y = 2 },
			"staticTexture", Kit.Tex("Toolkit/Hills"), "spriteFilterMode", FilterMode.Point);
		Kit.Add<CineBackground>(background, "referenceCamera", cam.camera, "autoSpeedX", 2f, "lockY", true);

		// Three of the map's 4 by 2 cells are saved, and only the cell at (3, 1) is not solid.
		Kit.Add<AnimaTileMap>(Kit.Obj("Tile Map", 8, 4, 0), "tileMapSize", new TileMapResolution { X = 4, Y = 2 },
			"anchor", SpriteAnchor.UpperLeft, "saveTiles", new[] { Tile(0, 0, true), Tile(1, 0, true), Tile(3, 1, false) });

		GameObject crate = Kit.Obj("Crate", 20, 8, 0);
		Kit.Add<ClampToGrid>(crate);
		Kit.Add<CharacterGridMovement>(crate);

		GameObject signpost = Kit.Obj("Signpost", 30, 3, 0);
		GameObject cutscene = Kit.Obj("Cutscene", 12, 2, 0);
		// The box spans x 11 to 13 and y 0 to 4 around the cutscene's position (12, 2), so the
		// player walking right from x 4 reaches it.
		Kit.Add<BoxCollider>(cutscene, "size", new Vector3(2, 4, 10));
		// The trigger tag matches the player's tag, and the size, 8, equals the number of actions
		// listed.
		Kit.Add<CutsceneTrigger>(cutscene, "triggerTag", "Player", "custsceneActionsSize", 8, "custsceneActions", new[] {
			new CutsceneAction { Type = CutsceneActionType.WaitForSeconds, SecondsToWaitFor = 0.5f },
			new CutsceneAction { Type = CutsceneActionType.Message, Name = "Sign", Message = "Hello!|| Look over there.",
				TypingSound = Kit.Clip("Toolkit/Type"), MessagePortrait = Kit.Tex("Toolkit/SignPortrait") },
			new CutsceneAction { Type = CutsceneActionType.Change2DCameraTarget, Camera2DNewTarget = signpost, SecondsToWaitFor = 1 },
			new CutsceneAction { Type = CutsceneActionType.Message, Name = "Sign", Message = "Off you go!", MessageLimitedTime = true, SecondsToWaitFor = 1 },
			new CutsceneAction { Type = CutsceneActionType.SendCustomMessage, SendCustomMessageName = "Jump", SendCustomMessageTarget = player, SecondsToWaitFor = 0.5f },
			new CutsceneAction { Type = CutsceneActionType.CameraFade, FadeType = CameraFadeType.FadeIn, SecondsToWaitFor = 0.5f },
			new CutsceneAction { Type = CutsceneActionType.Change2DCameraTarget, Camera2DNewTarget = player },
			new CutsceneAction { Type = CutsceneActionType.CameraFade, FadeType = CameraFadeType.FadeOut, SecondsToWaitFor = 0.5f } });
	}

	/// <summary>
	/// Frames are numbered from 1. For example, Clip("Walk", 6, …) loads "Toolkit/PlayerWalk1" to
	/// "Toolkit/PlayerWalk6" and plays them at 10 frames a second.
	/// </summary>
	static SpriteAnimationClip Clip(string name, int frames, SpritePlayMode mode, int loop)
	{
		var textures = new Texture2D[frames];
		for (int i = 0; i < frames; i++) textures[i] = Kit.Tex("Toolkit/Player" + name + (i + 1));
		return new SpriteAnimationClip { AnimationClipName = name, ClipPlayMode = mode, Loop = loop, Framerate = 10, Textures = textures };
	}

	static SaveTile Tile(int x, int y, bool solid)
	{
		// The key is the cell's position, and the texture name joins the two coordinates; for
		// example, Tile(3, 1, false) gives "Toolkit/Tile31".
		return new SaveTile { Key = new Vector2(x, y), Tile = new AnimaTile { Textures = new[] { Kit.Tex("Toolkit/Tile" + x + y) }, IsSolid = solid } };
	}
}
