/*
 * Runs the outro scene against its timeline. The full test checks fades, camera moves and
 * animation clips at set scene times, then the thirteen story lines plus the end text, both outro
 * tracks, one stat and the title's load. The hop test steps the pink cube frame by frame while it
 * walks left and then stops. The music test reloads the outro with music and sound on or off. It
 * checks that the MusicManager already loaded is kept as the only one and that the clips play only
 * when enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 5, the outro, as OutroManager runs it.</summary>
public class OutroTests
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test starts its own outro run.
	/// </summary>
	readonly GameRun run = new GameRun("Outro");

	/// <summary>
	/// Waits until an absolute scene time. If Time.time is 2, Until(24) waits 22 seconds.
	/// </summary>
	void Until(float seconds) { run.Game.Wait(seconds - Time.time); }
	string Clip(string cube) { return run.Find(cube).GetComponent<AnimaMultiSprite>().CurrentAnimationName; }
	float Alpha(string path) { return run.Find(path).renderer.sharedMaterial.color.a; }

	[Fact]
	public void OutroTellsTheEndingMovesTheCameraAndReturnsToTheTitle()
	{
		// Music is switched on after the run has started, before the tracks are checked.
		PlayerPrefsX.SetBool("MusicOn", true);
		var lm = run.Find("OutroManager").GetComponent<LocaleManager>();
		// Thirteen story lines, then the end text.
		var story = Enumerable.Range(1, 13).Select(i => lm.GetText("StoryOutro" + i)).Append(lm.GetText("TheEnd"));
		Camera cam = Camera.mainCamera;
		Transform pink = run.Find("PinkCube").transform;

		Until(2);
		Assert.Equal((0f, 0f), (Alpha("OtherCubes1"), Alpha("OtherCubes4")));
		Assert.Equal(Vector3.zero, pink.localScale);
		Until(24);
		Assert.Equal((1f, 1f), (Alpha("OtherCubes1"), Alpha("OtherCubes4")));
		Assert.Equal((1f, "WantedObject"), (cam.orthographicSize, cam.GetComponent<Camera2D>().Target.name));
		Assert.False(run.Find("WantedObject/Sparkles").GetComponent<ParticleEmitter>().emit);
		Until(34);
		Assert.Equal((6f, "Dummy"), (cam.orthographicSize, cam.GetComponent<Camera2D>().Target.name));
		Assert.Equal(0, Alpha("WantedObject"));
		Until(47);
		Assert.Equal(Vector3.one, pink.localScale);
		Assert.InRange(pink.position.x, 0, 4);
		Assert.Equal("Look", Clip("PinkCube"));
		Until(50);
		Assert.Equal(("Talk", "InjuredIdle"), (Clip("PinkCube"), Clip("WhiteCube")));
		Until(56);
		Assert.Equal(("Idle", "TalkInjured", "TalkInjured"), (Clip("PinkCube"), Clip("WhiteCube"), Clip("BlackCube")));
		Until(62);
		Assert.Equal(("Talk", "InjuredIdle"), (Clip("PinkCube"), Clip("BlackCube")));
		Until(81);
		Assert.Equal(("HappyIdle", "InjuredIdle"), (Clip("PinkCube"), Clip("WhiteCube")));
		Until(84);
		Assert.Equal(("HappyIdle", "HappyIdle"), (Clip("WhiteCube"), Clip("BlackCube")));
		Until(116);

		// Blank texts are dropped before the comparison with the story.
		var shown = run.Seen("text DialogText: \"").Select(l => l.Substring(l.IndexOf('"') + 1).TrimEnd('"')).Where(t => t != "");
		Assert.Equal(story, shown);
		run.Saw("play Music/OutroA on MusicManager");
		run.Saw("play Music/OutroB on MusicManager");
		Assert.Equal("WatchedOutroNoSkip", Kongregate.Submitted.Single().Key);
		run.Saw("scene TitleScreen loaded");
	}

	[Fact]
	public void ThePinkCubeHopsOnWalkFrames3To7AndStopsAtTheEndOfACycle()
	{
		Until(1.5f);
		var cube = run.Find("PinkCube").GetComponent<CharacterCube>();
		var sprite = cube.GetComponent<AnimaMultiSprite>();
		cube.WalkLeft();
		for (int i = 0; i < 150; i++)
		{
			int frame = sprite.CurrentAnimationFrame;
			Vector3 before = cube.transform.position, scale = cube.transform.localScale;
			// Stop is called at step 100, yet the cube still walks right after that step. It is
			// idle by step 150.
			if (i == 100) cube.Stop();
			run.Game.Step();
			// A step hops only on Walk frames 3 to 7. A hop moves the cube left and widens its x
			// scale.
			bool hop = frame >= 3 && frame <= 7 && sprite.CurrentAnimationName == "Walk";
			Assert.Equal(hop, cube.transform.position.x < before.x);
			Assert.Equal(hop, cube.transform.localScale.x > scale.x);
			if (i == 100) Assert.True(cube.Walking);
		}
		Assert.False(cube.Walking);
		Assert.Equal("Idle", sprite.CurrentAnimationName);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ArrivingFromAnotherSceneKeepsItsMusicManagerAndMusicAndSoundFollowTheOptions(bool on)
	{
		PlayerPrefsX.SetBool("MusicOn", on);
		PlayerPrefsX.SetBool("SoundOn", on);
		run.Do("wait 1");
		MusicManager kept = Object.FindObjectOfType(typeof(MusicManager)) as MusicManager;
		// Loading the outro again over the running one must keep the existing MusicManager.
		run.Do("load Outro", "wait 20");
		Assert.Same(kept, Object.FindObjectsOfType(typeof(MusicManager)).Single());
		Assert.Equal(on, run.Seen("play Music/OutroA on MusicManager").Count == 1);
		// The VS clip plays twice as a one-shot only when sound is on.
		Assert.Equal(on ? 2 : 0, run.Seen("play one shot Music/VS on OutroManager").Count);
	}
}
