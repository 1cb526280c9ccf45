/*
 * Exercises the sprite, tile map, camera, bounds, movement, scrolling background and cutscene
 * components of the "Toolkit" scene. Time advances either through GameRun commands (wait, axis,
 * key, hit, click, move) or through run.Game.Step, which moves one frame of 1/50 s. Host.Set
 * writes component fields such as anchor or speed directly. SpriteMessages is attached to the
 * Player sprite to record its frame and loop-end messages. GUI.labels holds the labels drawn in
 * the latest frame, and the cutscene tests use it to read their message text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Records what an AnimaMultiSprite sends to its object.</summary>
public class SpriteMessages : MonoBehaviour
{
	/// <summary>
	/// Holds the frame index reported with each change, in arrival order.
	/// </summary>
	public readonly List<int> Frames = new List<int>();
	public int LoopEnds;
	public void OnAnimationFrameChanged(AnimaMultiSprite sprite) { Frames.Add(sprite.CurrentAnimationFrame); }
	public void OnAnimationLoopCycleEnded(AnimaMultiSprite sprite) { LoopEnds++; }
}

/// <summary>The toolkit (001_part) through its example scene "Toolkit".</summary>
public class ToolkitTests
{
	/// <summary>
	/// xUnit creates a new class instance for every test, so each test starts from a freshly loaded
	/// scene.
	/// </summary>
	readonly GameRun run = new GameRun("Toolkit");

	T Get<T>(string path) where T : Component { return run.Find(path).GetComponent<T>(); }
	/// <summary>
	/// The range is inclusive, so an error of exactly the given tolerance still passes.
	/// </summary>
	static void Near(float expected, float actual, float within = 0.01f) { Assert.InRange(actual, expected - within, expected + within); }
	static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Near(expected.x, actual.x, within); Near(expected.y, actual.y, within); Near(expected.z, actual.z, within);
	}

	AnimaMultiSprite Player(out SpriteMessages messages)
	{
		var sprite = Get<AnimaMultiSprite>("Player");
		// The recorder is added when it is fetched, so only messages sent from then on are
		// counted.
		messages = sprite.gameObject.AddComponent<SpriteMessages>();
		return sprite;
	}

	// ---- L1 AnimaMultiSprite ----

	[Fact]
	public void MultiSpritePacksItsClipsBuildsItsMeshAndPlaysAClipAtItsFrameRate()
	{
		AnimaMultiSprite sprite = Player(out SpriteMessages messages);
		foreach (SpriteAnimationClip clip in sprite.SpriteAnimationClips)
		{
			// Every clip has one UV rect per texture, and its atlas is named "Player-" followed by
			// the clip name.
			Assert.Equal(clip.Textures.Length, clip.AnimationUVRects.Length);
			Assert.Equal("Player-" + clip.AnimationClipName, clip.TextureAtlas.name);
		}
		Rect[] walk = sprite.SpriteAnimationClips[1].AnimationUVRects;
		// Walk frames sit side by side in the atlas: frame 1 starts at or beyond the right edge of
		// frame 0.
		Assert.True(walk[1].x >= walk[0].x + walk[0].width);
		Mesh mesh = sprite.GetComponent<MeshFilter>().mesh;
		// A single quad 1 wide and 2 tall, centred horizontally and vertically on the origin.
		Assert.Equal(4, mesh.vertices.Length);
		Assert.Equal(new Vector3(-0.5f, -1, 0), mesh.bounds.min);
		Assert.Equal(new Vector3(0.5f, 1, 0), mesh.bounds.max);
		Assert.Equal("Idle", sprite.CurrentAnimationName);

		sprite.PlayAnimation("Walk");
		Assert.Same(sprite.SpriteAnimationClips[1].TextureAtlas, sprite.renderer.material.mainTexture);
		Material own = sprite.renderer.material;
		// Changing the filter mode keeps the same material instance instead of creating another.
		sprite.FilterMode = FilterMode.Point;
		Assert.Same(own, sprite.renderer.material);
		run.Do("wait 1");
		// 10 frames a second; the leftover time is dropped at each frame, so a frame lasts 6 steps of 1/50 s.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 0, 1, 2 }, messages.Frames);
		// The single wrap from frame 5 to 0 gives one loop end.
		Assert.Equal(1, messages.LoopEnds);
		// After eight changes the frame is 2, so the quad's UVs start at that frame's rect.
		Near(walk[2].x, sprite.GetComponent<MeshFilter>().mesh.uv[0].x, 0.0001f);

		// Playing by index picks clip 3, Wave, which reports 2 loops remaining.
		sprite.PlayAnimation(3);
		Assert.Equal("Wave", sprite.CurrentAnimationName);
		Assert.Equal(2, sprite.CurrentLoopCount);
	}

	[Theory]
	[InlineData("Walk", new[] { 1, 2, 3, 4, 5, 0, 1, 2 }, 1)]
	[InlineData("Blink", new[] { 2, 1, 0, 2, 1, 0, 2, 1 }, 3)]
	[InlineData("Idle", new[] { 1, 2, 3, 2, 1, 0, 1, 2 }, 2)]
	public void PlayModesStepForwardBackwardsOrTurnAtBothEnds(string clip, int[] frames, int loopEnds)
	{
		AnimaMultiSprite sprite = Player(out SpriteMessages messages);
		// At 50 frames a second each step advances exactly one frame, so eight steps give eight
		// messages. Walk (6 frames) runs forward with one wrap. Blink (3 frames) runs backwards
		// from 0: 0 to 2 at steps 1, 4 and 7 give three loop ends. Idle (4 frames) turns at 3 and
		// again at 0, giving two.
		sprite.SetAnimationFrameRateByName(clip, 50);
		sprite.PlayAnimation(clip);
		run.Game.Step(8);
		Assert.Equal(frames, messages.Frames);
		Assert.Equal(loopEnds, messages.LoopEnds);
	}

	[Theory]
	[InlineData(true, new[] { 1, 2, 0, 1, 2, 2 })]
	[InlineData(false, new[] { 1, 2, 0, 1, 2, 0 })]
	public void AFiniteClipCountsItsLoopsThenHoldsOrWrapsAndFreezes(bool clamp, int[] frames)
	{
		AnimaMultiSprite sprite = Player(out SpriteMessages messages);
		// Wave runs two loops of three frames within ten steps. Clamped, it sends a last frame 2
		// and holds; unclamped, it wraps to 0. Either way no message follows, the loop count
		// reaches 0 and the state still reads Playing.
		sprite.ClampAnimationAtEnd = clamp;
		sprite.SetAnimationFrameRateByName("Wave", 50);
		sprite.PlayAnimation("Wave");
		run.Game.Step(10);
		Assert.Equal(frames, messages.Frames);
		Assert.Equal(2, messages.LoopEnds);
		Assert.Equal(0, sprite.CurrentLoopCount);
		Assert.Equal(SpriteState.Playing, sprite.AnimationState);
	}

	[Fact]
	public void PauseResumeStopAndPose()
	{
		AnimaMultiSprite sprite = Player(out SpriteMessages messages);
		sprite.SetAnimationFrameRateByName("Walk", 50);
		sprite.PlayAnimation("Walk");
		run.Game.Step(2);
		Assert.True(sprite.IsPlaying("Walk"));
		sprite.PauseAnimation();
		// IsPlaying accepts a name or an index. Over three paused steps no frames arrive, and one
		// step after resuming the frame moves from 2 to 3.
		Assert.False(sprite.IsPlaying(1));
		run.Game.Step(3);
		Assert.Equal(new[] { 1, 2 }, messages.Frames);
		sprite.ResumeAnimation();
		run.Game.Step(1);
		Assert.Equal(3, sprite.CurrentAnimationFrame);

		Rect[] walk = sprite.SpriteAnimationClips[1].AnimationUVRects;
		// Stop puts the quad back on frame 0's UVs, and later steps leave it at frame 0.
		sprite.StopAnimation();
		Assert.Equal(SpriteState.Stopped, sprite.AnimationState);
		Near(walk[0].x, sprite.GetComponent<MeshFilter>().mesh.uv[0].x, 0.0001f);
		run.Game.Step(3);
		Assert.Equal(0, sprite.CurrentAnimationFrame);

		// Posing switches to Blink, shows its frame 2 and leaves the sprite paused with Blink's
		// atlas on the shared material.
		sprite.PoseAnimation("Blink", 2);
		Assert.Equal(SpriteState.Paused, sprite.AnimationState);
		Assert.Equal("Blink", sprite.CurrentAnimationName);
		Near(sprite.SpriteAnimationClips[2].AnimationUVRects[2].x, sprite.GetComponent<MeshFilter>().mesh.uv[0].x, 0.0001f);
		Assert.Same(sprite.SpriteAnimationClips[2].TextureAtlas, sprite.renderer.sharedMaterial.mainTexture);

		// With no clips at all, Stop still sets the Stopped state.
		sprite.SpriteAnimationClips = new SpriteAnimationClip[0];
		sprite.StopAnimation();
		Assert.Equal(SpriteState.Stopped, sprite.AnimationState);
	}

	// ---- L2 AnimaSingleSprite ----

	[Fact]
	public void SingleSpriteBuildsItsGridMeshAndTexturedMaterial()
	{
		var sprite = Get<AnimaSingleSprite>("Background");
		Mesh mesh = sprite.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(15, mesh.vertices.Length);           // (4+1) x (2+1)
		// Six indices per cell (two triangles) across 4 by 2 cells gives 48.
		Assert.Equal(6 * 4 * 2, mesh.triangles.Length);
		// The grid spans 40 by 20 from the origin. The last vertex, index 14, is the upper-right
		// corner with UV (1, 1), and every normal faces -z.
		Assert.Equal(new Vector3(0, 0, 0), mesh.bounds.min);
		Assert.Equal(new Vector3(40, 20, 0), mesh.bounds.max);
		Assert.Equal(new Vector2(1, 1), mesh.uv[14]);
		Assert.All(mesh.normals, n => Assert.Equal(new Vector3(0, 0, -1), n));
		Assert.Equal(15, mesh.tangents.Length);
		Material m = sprite.renderer.sharedMaterial;
		Assert.Equal("Transparent/Diffuse", m.shader.name);
		Assert.Equal("Toolkit/Hills", m.mainTexture.name);
		Assert.Equal(FilterMode.Point, m.mainTexture.filterMode);
		// 3000 is Unity's Transparent render queue.
		Assert.Equal(3000, m.renderQueue);

		// Two-sided doubles the vertices to 30; the second set, from index 15, faces +z.
		sprite.TwoSided = true;
		mesh = sprite.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(30, mesh.vertices.Length);
		Assert.Equal(new Vector3(0, 0, 1), mesh.normals[15]);
		// In the ZX plane the width runs along x and the height along z. In YZ the width runs
		// along z and the height along y.
		sprite.SpritePlane = SpritePlane.ZX;
		Assert.Equal(new Vector3(40, 0, 20), sprite.GetComponent<MeshFilter>().sharedMesh.bounds.max);
		sprite.SpritePlane = SpritePlane.YZ;
		Assert.Equal(new Vector3(0, 20, 40), sprite.GetComponent<MeshFilter>().sharedMesh.bounds.max);

		// A copy resized builds its own mesh and leaves the original's alone.
		var copy = (AnimaSingleSprite)Object.Instantiate(sprite);
		// One frame is stepped before the copy is resized; the original keeps its YZ bounds max of
		// (0, 20, 40).
		run.Game.Step();
		copy.Size = new Vector2(2, 2);
		Assert.Equal(new Vector3(0, 20, 40), sprite.GetComponent<MeshFilter>().sharedMesh.bounds.max);
	}

	[Theory]
	[InlineData(SpriteAnchor.UpperLeft, 0, -1)]
	[InlineData(SpriteAnchor.UpperCenter, -0.5f, -1)]
	[InlineData(SpriteAnchor.UpperRight, -1, -1)]
	[InlineData(SpriteAnchor.MiddleLeft, 0, -0.5f)]
	[InlineData(SpriteAnchor.MiddleCenter, -0.5f, -0.5f)]
	[InlineData(SpriteAnchor.MiddleRight, -1, -0.5f)]
	[InlineData(SpriteAnchor.LowerLeft, 0, 0)]
	[InlineData(SpriteAnchor.LowerCenter, -0.5f, 0)]
	[InlineData(SpriteAnchor.LowerRight, -1, 0)]
	public void AnchorsShiftTheOriginByTheSizeTheSameWayInEveryComponent(SpriteAnchor anchor, float fx, float fy)
	{
		// fx and fy are fractions of each size. For example MiddleCenter on the 40 by 20
		// background gives a minimum of (-20, -10).
		var multi = Get<AnimaMultiSprite>("Player");           // 1 x 2
		multi.Anchor = anchor;
		Assert.Equal(new Vector3(fx * 1, fy * 2, 0), multi.GetComponent<MeshFilter>().sharedMesh.bounds.min);
		var single = Get<AnimaSingleSprite>("Background");     // 40 x 20
		single.Anchor = anchor;
		Assert.Equal(new Vector3(fx * 40, fy * 20, 0), single.GetComponent<MeshFilter>().sharedMesh.bounds.min);

		var map = Get<AnimaTileMap>("Tile Map");                // 4 x 2 tiles of 1
		// The anchor is written straight into the map's field. The map's upper-left query yields
		// the same offsets that the sprites' lower-left corners get.
		Host.Set(map, "anchor", anchor);
		map.GetUpperLeftPosition(out float x, out float y);
		Assert.Equal((fx * 4, fy * 2), (x, y));
		var bounds = Get<GameBounds>("Level Bounds");           // 40 x 20 at the origin
		Host.Set(bounds, "anchor", anchor);
		bounds.GetLowerLeftPosition(out x, out y);
		Assert.Equal((fx * 40, fy * 20), (x, y));
	}

	// ---- L3 AnimaTileMap ----

	[Fact]
	public void TileMapRebuildsItsTilesFromTheSavedOnesOnEnable()
	{
		var map = Get<AnimaTileMap>("Tile Map");
		// The three saved tiles come back in key order, and tile (1, 0) is solid.
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(3, 1) }, map.Tiles.Keys.ToArray());
		Assert.True(map.Tiles[new Vector2(1, 0)].IsSolid);
		// After the live dictionary is cleared, disabling and re-enabling the object rebuilds all
		// three tiles, textures included, from the saved data.
		map.Tiles.Clear();
		map.gameObject.active = false;
		map.gameObject.active = true;
		Assert.Equal(3, map.Tiles.Count);
		Assert.Equal("Toolkit/Tile31", map.Tiles[new Vector2(3, 1)].Textures[0].name);
	}

	// ---- L4 Camera2D ----

	[Fact]
	public void CameraFollowsItsTargetWithLookAheadInsideTheBounds()
	{
		Transform cam = run.Find("Main Camera").transform;
		run.Do("wait 2");
		// Player at x 4: held at the bounds' edge plus half the view (5 * 4/3); y is ground 0 + height 5.
		Near(new Vector3(5 * 4f / 3, 5, -15), cam.position);
		// While the player runs right, the camera stays ahead of it by at most 1.2 units. Once
		// input stops, it settles on the player's x within 0.05.
		run.Do("axis Horizontal 1", "wait 1");
		float x = run.Find("Player").transform.position.x;
		Assert.InRange(cam.position.x, x, x + 6 * 0.2f);
		run.Do("axis Horizontal 0", "wait 2");
		Near(run.Find("Player").transform.position.x, cam.position.x, 0.05f);

		// Retargeted to the Signpost, the camera settles at x 30. When the Signpost moves to x 50,
		// the camera stops at the right edge, 40 minus half the view (5 * 4/3), about 33.33.
		cam.GetComponent<Camera2D>().ChangeTarget(run.Find("Signpost").transform);
		run.Do("wait 2");
		Near(30, cam.position.x, 0.05f);
		run.Find("Signpost").transform.position = new Vector3(50, 3, 0);
		run.Do("wait 2");
		Near(40 - 5 * 4f / 3, cam.position.x, 0.05f);
	}

	// ---- L5 GameBounds ----

	[Fact]
	public void GameBoundsBuildsFourWallsAroundTheAreaAndMovesThem()
	{
		// A short wait lets the four walls be created under "Created Boundaries", each tagged and
		// layered "GameBounds".
		run.Do("wait 0.1");
		var walls = run.Find("Level Bounds/Created Boundaries").transform;
		Assert.Equal(4, walls.childCount);
		BoxCollider Wall(string name) { return walls.Find(name).GetComponent<BoxCollider>(); }
		foreach (Transform wall in walls)
		{
			Assert.Equal("GameBounds", wall.tag);
			Assert.Equal(LayerMask.NameToLayer("GameBounds"), wall.gameObject.layer);
		}
		// Walls are 10 thick and sit outside the 40 by 20 area. The side walls are centred at x -5
		// and 45. The horizontal walls are centred at y -5 and 25 and are 60 wide, so they also
		// cover the corners.
		Assert.Equal((new Vector3(-5, 10, 0), new Vector3(10, 20, 10)), (Wall("Left Boundary").center, Wall("Left Boundary").size));
		Assert.Equal(new Vector3(45, 10, 0), Wall("Right Boundary").center);
		Assert.Equal((new Vector3(20, -5, 0), new Vector3(60, 10, 10)), (Wall("Top Boundary").center, Wall("Top Boundary").size));
		Assert.Equal(new Vector3(20, 25, 0), Wall("Bottom Boundary").center);

		var bounds = Get<GameBounds>("Level Bounds");
		// New size 30 by 10 with thickness 2, applied after one frame: the right wall is centred
		// at 30 + 1 = 31, y 5, with size (2, 10, 2).
		bounds.Bounds = new Vector2(30, 10);
		bounds.ColliderThickness = 2;
		run.Game.Step();
		Assert.Equal((new Vector3(31, 5, 0), new Vector3(2, 10, 2)), (Wall("Right Boundary").center, Wall("Right Boundary").size));
		Host.Set(bounds, "anchor", SpriteAnchor.MiddleCenter);
		run.Game.Step();
		// MiddleCenter moves the area to -15 to 15, so the left wall is centred at -15 - 1 = -16
		// and y 0.
		Assert.Equal(new Vector3(-16, 0, 0), Wall("Left Boundary").center);
	}

	// ---- L6 Character2DMovement ----

	[Fact]
	public void CharacterRunsJumpsFallsIsNudgedAndStaysInTheBounds()
	{
		Transform player = run.Find("Player").transform;
		var move = player.GetComponent<Character2DMovement>();
		// Starting from x 4, one second of full right input at about 6 units a second ends near x
		// 10, standing at y 1.
		run.Do("wait 0.1", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
		Near(4 + 6, player.position.x, 0.15f);
		Near(1, player.position.y);

		// A jump rises above 2 within 0.3 s and lands back on y 1 within another second.
		run.Do("key Jump", "wait 0.3");
		Assert.True(player.position.y > 2);
		run.Do("wait 1");
		Near(1, player.position.y);

		// NudgeLeft(true) takes control away and lifts the player; control returns and the player
		// is back on y 1 within 1.2 s.
		move.NudgeLeft(true);
		Assert.False(move.CanControl);
		run.Do("wait 0.2");
		Assert.True(player.position.y > 1);
		run.Do("wait 1");
		Assert.True(move.CanControl);
		Near(1, player.position.y);

		// With control off, held input leaves InputVelocityX at 0.
		move.OnSetPlayerControl(false);
		run.Do("axis Horizontal 1", "wait 0.5");
		Assert.Equal(0, move.InputVelocityX);
		move.OnSetPlayerControl(true);
		// Holding left for 3 s drives the player into the left bound.
		move.MoveLeft();
		run.Do("axis Horizontal -1", "wait 3");
		// Clamped inside the bounds by the controller's radius and skin, before the frame's own move; z fixed at 0.
		Near(new Vector3(0.5f + 0.08f - 6 * 0.02f, 1, 0), player.position);
	}

	// ---- L7 CharacterGridMovement, ClampToGrid ----

	[Theory]
	[InlineData("Horizontal", 1, 21, 8, 4)]
	[InlineData("Horizontal", -1, 19, 8, 4)]
	[InlineData("Vertical", 1, 20, 9, 4)]
	[InlineData("Vertical", -1, 20, 7, 4)]
	[InlineData("Horizontal", 1, 21, 8, 1)]      // slow: the first frames stay near the starting line
	public void OneInputMovesTheCrateOneCellAndStopsOnTheGrid(string axis, float value, float x, float y, float speed)
	{
		Transform crate = run.Find("Crate").transform;
		// Speed is written into the mover's field. A single 0.02 s input pulse from (20, 8) must
		// carry the crate exactly one cell of 1. The wait of 4 / speed seconds (4 s at speed 1)
		// leaves time to arrive, and ClampToGrid is still enabled afterwards.
		Host.Set(crate.GetComponent<CharacterGridMovement>(), "speed", speed);
		run.Do("axis " + axis + " " + value, "wait 0.02", "axis " + axis + " 0", "wait " + 4 / speed);
		Near(new Vector3(x, y, 0), crate.position);
		Assert.True(crate.GetComponent<ClampToGrid>().enabled);
	}

	[Fact]
	public void AStepThatTheBoundsStopEndsOnTheNearestLineAndTheNextInputMoves()
	{
		run.Do("move Crate 1 8 0", "wait 0.1", "axis Horizontal -1", "wait 0.02", "axis Horizontal 0", "wait 1");
		Near(new Vector3(1, 8, 0), run.Find("Crate").transform.position);
		run.Do("axis Horizontal 1", "wait 0.02", "axis Horizontal 0", "wait 1");
		Near(new Vector3(2, 8, 0), run.Find("Crate").transform.position);
	}

	[Fact]
	public void ClampToGridSnapsXAndY()
	{
		Transform crate = run.Find("Crate").transform;
		var grid = crate.GetComponent<ClampToGrid>();
		// With GridSizeX 2, x 20.9 snaps to 20 and y 8.4 snaps to 8. z stays 0.3 because the
		// mover's fixed z is set to match.
		grid.GridSizeX = 2;
		crate.position = new Vector3(20.9f, 8.4f, 0.3f);
		Host.Set(crate.GetComponent<CharacterGridMovement>(), "fixedZPosition", 0.3f);
		run.Game.Step();
		Near(new Vector3(20, 8, 0.3f), crate.position);
	}

	// ---- L8 CineBackground ----

	[Fact]
	public void BackgroundScrollsItselfAndAgainstTheCameraSlowerWithDepth()
	{
		var background = Get<CineBackground>("Background");
		Material m = background.renderer.material;
		// Two seconds pass first so the camera has settled before offsets are measured.
		run.Do("wait 2");
		Vector2 start = m.mainTextureOffset;
		run.Do("wait 1");
		// Auto speed 2 at depth 10 on a 40 wide sprite: 2 / (10 * 40) a second; y locked.
		Near(start.x + 0.005f, m.mainTextureOffset.x, 0.0002f);
		Assert.Equal(0, m.mainTextureOffset.y);

		// At z 1 the rate becomes 2 / (1 * 40) = 0.05 a second, ten times that at depth 10, so
		// depth follows the z position.
		background.transform.position = new Vector3(0, 0, 1);
		start = m.mainTextureOffset;
		run.Do("wait 1");
		Near(start.x + 0.05f, m.mainTextureOffset.x, 0.001f);

		// With auto scroll off and z still 1, the offset tracks camera travel divided by the
		// 40-unit width.
		background.AutoSpeedX = 0;
		start = m.mainTextureOffset;
		float camX = run.Find("Main Camera").transform.position.x;
		run.Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 3");
		float moved = run.Find("Main Camera").transform.position.x - camX;
		Near(start.x + moved / 40, m.mainTextureOffset.x, 0.002f);

		// In RepositionObject mode with x locked, the x offset stays put and the object stays at x
		// 0. Unlocked y scrolls at 4 / 20 = 0.2 a second.
		Host.Set(background, "scrollModeX", ScrollMode.RepositionObject);
		Host.Set(background, "lockX", true);
		background.AutoSpeedY = 4;
		Host.Set(background, "lockY", false);
		start = m.mainTextureOffset;
		run.Do("wait 1");
		Near(start.x, m.mainTextureOffset.x, 0.00001f);
		Near(start.y + 4 / 20f, m.mainTextureOffset.y, 0.002f);
		Near(0, background.transform.position.x, 0.00001f);
	}

	// ---- L9 CutsceneTrigger, CutsceneAction ----

	[Fact]
	public void CutsceneRunsItsActionsInOrderThenGivesControlBackOnce()
	{
		var move = Get<Character2DMovement>("Player");
		var cam = Get<Camera2D>("Main Camera");
		var fade = Get<GUITexture>("Main Camera/CameraFade");
		// The player walks right and touches the trigger, which takes control away.
		run.Do("axis Horizontal 1", "wait 1.3", "axis Horizontal 0", "hit Player Cutscene");
		Assert.False(move.CanControl);
		run.Do("wait 0.7");
		// After 0.7 s the first message is only partly typed. The first click completes it and the
		// second closes it. The camera then turns to the Signpost, a timed message starting "Off"
		// appears and closes, the player jumps, and a fade rises and clears. Finally the camera
		// returns to the Player and control comes back.
		Assert.Contains("Hel", GUI.labels.Single());
		run.Do("click Cutscene");
		Assert.Equal("Hello! Look over there.", GUI.labels.Single());
		run.Do("click Cutscene");
		Assert.Empty(GUI.labels);
		run.Do("wait 0.1");
		Assert.Equal("Signpost", cam.Target.name);
		run.Do("wait 1.5");
		Assert.StartsWith("Off", GUI.labels.Single());
		run.Do("wait 1.2");
		Assert.Empty(GUI.labels);
		run.Do("wait 0.3");
		Assert.True(run.Find("Player").transform.position.y > 2);
		run.Do("wait 0.5");
		Assert.True(fade.color.a > 0.4f);
		run.Do("wait 1");
		Assert.Equal(0, fade.color.a);
		Assert.Equal("Player", cam.Target.name);
		Assert.True(move.CanControl);

		// A second touch runs nothing: control stays and no new typing sounds play.
		int typed = run.Seen("play one shot Toolkit/Type").Count;
		run.Do("hit Player Cutscene", "wait 1");
		Assert.True(move.CanControl);
		Assert.Equal(typed, run.Seen("play one shot Toolkit/Type").Count);
	}

	CutsceneTrigger Cutscene(params CutsceneAction[] actions)
	{
		var trigger = Get<CutsceneTrigger>("Cutscene");
		// Replaces the scene trigger's actions with the given list; the field name is used as
		// spelled.
		trigger.CustsceneActions = actions;
		return trigger;
	}

	List<string> Shown(int frames)
	{
		var shown = new List<string>();
		// Steps one frame at a time and records the single label drawn, or null when none is.
		for (int i = 0; i < frames; i++) { run.Game.Step(); shown.Add(GUI.labels.SingleOrDefault()); }
		return shown;
	}

	[Fact]
	public void BarsPauseTheTypingUnseenAndTheFullTextWaitsForAClick()
	{
		// The bars pause the typing but are never shown. With skipping off, the mouse press below
		// does not hurry the text.
		Cutscene(new CutsceneAction { Type = CutsceneActionType.Message, Message = "Hi|||||there", CanSkipMessage = false });
		run.Do("wait 0.1", "hit Player Cutscene");
		List<string> shown = Shown(10);
		Input.PressMouse();           // no skipping: the typing goes on
		shown.AddRange(Shown(60));
		// A character or a bar takes one tick of 0.05 s (3 frames): "Hi" stays for its own tick and five bars, "Hit" for one.
		Assert.Equal(6 * shown.Count(t => t == "Hit"), shown.Count(t => t == "Hi"));
		// The distinct texts grow one character at a time with no jump, so the press skipped
		// nothing.
		Assert.Equal(new[] { "H", "Hi", "Hit", "Hith", "Hithe", "Hither", "Hithere" }, shown.Where(t => t != null).Distinct());
		Assert.Equal("Hithere", shown.Last());
		Assert.False(Get<Character2DMovement>("Player").CanControl);
		// Only a click after full typing closes the message, and control then returns.
		run.Do("click Cutscene", "wait 0.2");
		Assert.Empty(GUI.labels);
		Assert.True(Get<Character2DMovement>("Player").CanControl);
	}

	[Fact]
	public void ATimedMessageClosesItselfAfterItsTimeOnceFullyTyped()
	{
		Cutscene(new CutsceneAction { Type = CutsceneActionType.Message, Message = "Bye", MessageLimitedTime = true, SecondsToWaitFor = 0.5f, CanSkipMessage = false });
		run.Do("wait 0.1", "hit Player Cutscene");
		List<string> shown = Shown(12);
		Input.PressMouse();
		shown.AddRange(Shown(40));
		// 25 frames of "Bye" is 0.5 s at 50 frames a second after typing ends; the press does not
		// cut it short, and the label is gone afterwards.
		Assert.Equal(25, shown.Count(t => t == "Bye"));
		Assert.Null(shown.Last());
	}

	[Theory]
	[InlineData(CameraFadeType.FadeIn, 0.5f, 0.999f, 1)]
	[InlineData(CameraFadeType.FadeOut, 0, 0, 0)]
	[InlineData(CameraFadeType.Instant, 1, 1, 1)]
	public void CameraFadeTweensTheMainCamerasFadeChild(CameraFadeType type, float low, float high, float end)
	{
		var fade = Get<GUITexture>("Main Camera/CameraFade");
		// Alpha starts at 0.5 and the target colour is red.
		fade.color = new Color(0, 0, 0, 0.5f);
		Cutscene(new CutsceneAction { Type = CutsceneActionType.CameraFade, FadeType = type, FadeColor = Color.red, SecondsToWaitFor = 0.5f });
		run.Do("wait 0.1", "hit Player Cutscene", "wait 0.6");
		// A fade in lasts twice the action's time, so it is still going when control comes back.
		Assert.True(Get<Character2DMovement>("Player").CanControl);
		// A fade in is still between 0.5 and 1 here and reaches 1 later. A fade out goes to 0. An
		// instant fade is already at 1.
		Assert.InRange(fade.color.a, low, high);
		run.Do("wait 0.6");
		Assert.Equal(end, fade.color.a);
		Assert.Equal(type == CameraFadeType.FadeOut ? 0 : 1, fade.color.r);
	}

	[Fact]
	public void ACameraFadeWithoutAFadeChildStillEndsTheCutscene()
	{
		// With the fade child destroyed, the cutscene still finishes with IsExecuting false and no
		// exception logged.
		Object.Destroy(run.Find("Main Camera/CameraFade"));
		CutsceneTrigger trigger = Cutscene(new CutsceneAction { Type = CutsceneActionType.CameraFade, FadeType = CameraFadeType.FadeIn, SecondsToWaitFor = 0.5f });
		run.Do("wait 0.1", "hit Player Cutscene", "wait 0.6");
		Assert.False(trigger.IsExecuting);
		Assert.Empty(run.Seen("Exception"));
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 2)]
	public void OnlyTheTaggedObjectTriggersOnceOrAgainButNeverOverlapping(bool once, int runs)
	{
		CutsceneTrigger trigger = Cutscene(new CutsceneAction
		{
			Type = CutsceneActionType.SendCustomMessage, SendCustomMessageName = "Ping", SendCustomMessageTarget = run.Find("Signpost"),
			RequireReciever = true, SecondsToWaitFor = 0.5f
		});
		trigger.TriggerOnce = once;
		// Touching with the Crate starts nothing. Two quick Player touches give one run, because
		// runs never overlap. A later touch runs again only when TriggerOnce is off, giving one or
		// two missing-receiver logs.
		run.Do("wait 0.1", "hit Crate Cutscene", "hit Player Cutscene", "hit Player Cutscene", "wait 1", "hit Player Cutscene", "wait 1");
		Assert.Equal(runs, run.Seen("SendMessage Ping has no receiver").Count);
	}
}
