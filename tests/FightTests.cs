// Scene 3 Fight and scene 4 Winner, reached from the title's arcade Continue (a robot saved in slot 7)
// or in VS with the robots the creator leaves behind.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test method gets a new instance, so the field holds only that test's run. Dispose then
/// checks that run's output.
/// </summary>
public class FightTests : System.IDisposable
{
	// No script throws in any of these runs.
	GameRun run;
	/// <summary>
	/// Runs after each test. It fails the test if any output line of the run contains "Exception".
	/// Tests that never set the field are not checked.
	/// </summary>
	public void Dispose() { if (run != null) Assert.Empty(run.Seen("Exception")); }

	// Every box of a saved robot: strength 5, speed 6, constitution 4, mouth 2, eyes 3, no accessory.
	static void SaveRobot(int slot, string type)
	{
		// Keys are the field name followed by the slot, so slot 7 writes "RobotName7" = "Robot7".
		PlayerPrefs.SetString("RobotName" + slot, "Robot" + slot);
		PlayerPrefs.SetString("RobotType" + slot, type);
		// One array entry per box: the body has 10, legs 6, and the mace 9 for type A and 7
		// otherwise. For slot 7 of type A, "RobotMaceSTR7" holds nine 5s.
		foreach (var (part, boxes) in new[] { ("Body", 10), ("Mace", type == "A" ? 9 : 7), ("Legs", 6) })
			foreach (var (stat, value) in new[] { ("STR", 5), ("SPD", 6), ("CON", 4), ("Mouth", 2), ("Eyes", 3), ("Accesory", -1) })
				PlayerPrefsX.SetIntArray("Robot" + part + stat + slot, Enumerable.Repeat(value, boxes).ToArray());
	}

	/// <summary>
	/// Returns the first loaded object of the type, cast to T.
	/// </summary>
	static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
	static T Get<T>(GameRun run, string path) where T : Component { return run.Find(path).GetComponent<T>(); }

	/// <summary>The title's arcade Continue, slot 7 holding the player's robot; runs until round 1's control.</summary>
	GameRun Arcade(int level, string type = "A", int face = 2)
	{
		// Seeds Unity's generator with the level, so random picks made during the run repeat for
		// the same level.
		Random.InitState(level);
		// A new run deletes all prefs. The saves below are written after the title starts and
		// before the menu click that reads them.
		run = new GameRun("TitleScreen");
		SaveRobot(7, type);
		PlayerPrefs.SetInt("ArcadeRobotFace", face);
		PlayerPrefs.SetInt("ArcadeLevel", level);
		// Both flags start true, so the loss tests can see them cleared.
		PlayerPrefsX.SetBool("Unbeaten", true);
		PlayerPrefsX.SetBool("UnbeatenFights", true);
		// Menu raises the arcade section through Main/ArcadeModeButton before clicking Continue.
		// The wait that reaches round 1's control is 14 seconds for level 3 and 12 for the others.
		return run.Menu("ArcadeOptions/Continue").Do(level == 3 ? "wait 14" : "wait 12");
	}

	/// <summary>VS as the creator leaves it (SaveSlot's names, tags, control and side; StartStage's kept
	/// robots and load): Robot1 type A face 1, in two-player mode Robot2 type B face 2.</summary>
	GameRun Vs(bool cpu, int difficulty = 0, BackgroundTags stage = BackgroundTags.City, string wait = "wait 10.5")
	{
		// Seeds the generator with the difficulty, so the CPU robot's random picks repeat per
		// difficulty.
		Random.InitState(difficulty);
		run = new GameRun("TitleScreen");
		SaveRobot(1, "A");
		SaveRobot(2, "B");
		// The title's GeneralManager gets the mode, difficulty and stage set directly, without
		// going through its menus.
		GeneralManager gm = Find<GeneralManager>();
		gm.VersusCPU = cpu;
		gm.CpuDifficulty = difficulty;
		gm.StageSelected = stage;
		// Builds only Robot1 against the CPU. The fight scene itself supplies Robot2 there, which
		// F1 checks.
		for (int p = 1; p <= (cpu ? 1 : 2); p++)
		{
			GameObject robot = Find<SaveManager>().LoadRobotInfo(p);
			robot.name = "Robot" + p;
			Robot r = robot.GetComponent<Robot>();
			r.RobotFace = p;
			r.CanControlPlayer1 = p == 1;
			r.CanControlPlayer2 = p == 2;
			// Robot1 takes mace side Right and Robot2 takes Left.
			r.TheSide = p == 1 ? MaceSide.Right : MaceSide.Left;
			// GetComponentsInChildren includes the root, so the whole hierarchy gets tag and layer
			// "Player1" or "Player2".
			foreach (Transform t in robot.GetComponentsInChildren<Transform>())
			{
				t.gameObject.tag = "Player" + p;
				t.gameObject.layer = LayerMask.NameToLayer("Player" + p);
			}
			// Without this, the robot built on the title would be destroyed when Fight loads.
			Object.DontDestroyOnLoad(robot);
		}
		// The default 10.5-second wait ends at round 1's control. F2 passes 8 to inspect the round
		// before control is given.
		return run.Do("load Fight", wait);
	}

	/// <summary>Each loser's character box touches the ground; waits until the next round's control.</summary>
	static GameRun KO(GameRun run, params int[] losers)
	{
		// The losers array lists who loses each round, in order. For example, {1, 2, 1, 1} means
		// P1, then P2, then P1 twice, each followed by 14 seconds.
		foreach (int p in losers) run.Do("hit Box0Player" + p + " Background/Ground", "wait 14");
		return run;
	}

	static void CpuStatsFrom(Robot cpu, int difficulty)
	{
		// Gathers every box of the CPU's body, mace and feet.
		var boxes = cpu.GetComponentInChildren<BodyGenerator>().BoxesInfo
			.Concat(cpu.GetComponentInChildren<MaceGenerator>().BoxesInfo).Concat(cpu.GetComponentInChildren<FeetGenerator>().BoxesInfo);
		// Each of strength, speed and constitution must lie in 1 + 2 × (difficulty + 1) .. 10.
		// That is 3..10 at difficulty 0, 5..10 at 1, and 7..10 at 2.
		foreach (FriendlyBoxInfo b in boxes)
			foreach (int stat in new[] { b.Strength, b.Speed, b.Constitution }) Assert.InRange(stat, 1 + 2 * (difficulty + 1), 10);
	}

	/// <summary>
	/// Each row gives difficulty, stage, the background folder that stage uses, and the stage's
	/// music track.
	/// </summary>
	[Theory]
	[InlineData(0, BackgroundTags.City, 2, "City")]
	[InlineData(1, BackgroundTags.Factory, 3, "Factory")]
	[InlineData(2, BackgroundTags.Landscape, 4, "Field")]
	public void F1_VsCpuBuildsTheCpuRobotForTheDifficultyOnTheStage(int difficulty, BackgroundTags stage, int folder, string track)
	{
		var run = Vs(true, difficulty, stage);
		Robot cpu = Get<Robot>(run, "Robot2");
		// The CPU robot is named Robot2; no object named RobotCPU remains.
		Assert.Null(run.Find("RobotCPU"));
		Assert.True(cpu.IAmCPU);
		Assert.Contains(cpu.RobotType, new[] { "A", "B" });
		Assert.InRange(cpu.RobotFace, 2, 5);
		CpuStatsFrom(cpu, difficulty);
		// Only the prefix is matched, because the rival's number follows it.
		run.Saw("text MatchText: \"Versus match\nRival: cube friend #");
		run.Saw("texture Cube1: Fight/Textures/Players/MadCube1");
		run.Saw("texture Cube2: Fight/Textures/Players/MadCube" + cpu.RobotFace);
		// The folder follows the stage: City 2, Factory 3, Landscape 4.
		Assert.Equal("Backgrounds/" + folder + "/1", run.Find("Background/1").renderer.material.mainTexture.name);
		Assert.Equal("Backgrounds/" + folder + "/piso", run.Find("Background/Ground").renderer.material.mainTexture.name);
		int vs = run.Lines.FindIndex(l => l.Contains("play Music/VS"));
		// The VS jingle must come before the stage track. If the jingle never plays, FindIndex
		// gives -1 and the range check fails.
		Assert.InRange(vs, 0, run.Lines.FindIndex(l => l.Contains("play Music/" + track + " on MusicManager")) - 1);
	}

	/// <summary>
	/// Each row: level, player type and face, then the CPU's face, type and difficulty, the stage,
	/// its folder, the match label and the track. The level alone fixes everything after the
	/// player's robot.
	/// </summary>
	[Theory]
	[InlineData(0, "A", 2, 3, "B", 1, BackgroundTags.Junkyard, 1, "1/4", "Junkyard")]
	[InlineData(1, "B", 2, 4, "B", 1, BackgroundTags.Factory, 3, "2/4", "Factory")]
	[InlineData(2, "A", 2, 5, "B", 2, BackgroundTags.City, 2, "3/4", "City")]
	[InlineData(3, "B", 1, 2, "B", 2, BackgroundTags.Landscape, 4, "final", "LastBattle")]
	public void F1_ArcadeLevelFixesTheCpuAndStageAndAContinuedRunRebuildsRobot1(int level, string type, int face,
		int cpuFace, string cpuType, int difficulty, BackgroundTags stage, int folder, string match, string track)
	{
		var run = Arcade(level, type, face);
		Robot player = Get<Robot>(run, "Robot1"), cpu = Get<Robot>(run, "Robot2");
		// Robot1 is rebuilt from slot 7 with the saved face and player 1's control.
		Assert.Equal((type, face, true), (player.RobotType, player.RobotFace, player.CanControlPlayer1));
		Assert.Equal((cpuType, cpuFace, true), (cpu.RobotType, cpu.RobotFace, cpu.IAmCPU));
		GeneralManager gm = Find<GeneralManager>();
		Assert.Equal((difficulty, stage), (gm.CpuDifficulty, gm.StageSelected));
		CpuStatsFrom(cpu, difficulty);
		run.Saw("text MatchText: \"Arcade match " + match + "\nRival: cube friend #");
		run.Saw("texture Cube2: Fight/Textures/Players/MadCube" + cpuFace);
		Assert.Equal("Backgrounds/" + folder + "/4", run.Find("Background/4").renderer.material.mainTexture.name);
		run.Saw("play Music/" + track + " on MusicManager");
		Assert.Equal(level != 3, run.Seen("play Music/VS").Count > 0); // the final fight skips the VS jingle
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void F2_ARoundBuildsBothRobotsCallsTheRoundShowsTheKeysThenGivesControl(bool cpu)
	{
		// Waiting 8 seconds instead of 10.5 stops during the round call, before control.
		var run = Vs(cpu, wait: "wait 8");
		// Robot1 starts at x -8 and Robot2 at 8.
		Assert.Equal((-8f, 8f), (run.Find("Robot1").transform.position.x, run.Find("Robot2").transform.position.x));
		GameObject core = run.Find("Box0Player1");
		// The fight scene replaces the plain "Player1" tag and layer given in Vs with
		// part-specific ones.
		Assert.Equal(("Player1Character", "Player1Body"), (core.tag, LayerMask.LayerToName(core.layer)));
		Assert.Equal(9, run.Find("Robot1/BoxBody").transform.childCount);
		// Robot1 is type A with constitution 4: a body box joins at 2 (sum 18), the mace (sum 36) and feet (sum 24) at 4.
		Assert.Equal(18, Get<FixedJoint>(run, "Robot1/BoxBody/Box1").breakForce);
		Assert.Equal(4, Get<FriendlyBoxPhysics>(run, "Robot1/BoxBody/Box1").Constitution); // halved only while joining
		// 360 is ten times the mace's constitution sum of 36 (nine boxes of 4). The 72 on the next
		// line is twice that sum.
		Assert.Equal(360, Get<HingeJoint>(run, "Robot1/BoxMace/Box0").breakForce);
		Assert.Equal(72, Get<FixedJoint>(run, "Robot1/BoxMace/Box0").breakForce);
		Assert.All(run.Find("Robot1/BoxFeet/Box0").GetComponents<FixedJoint>(), j => Assert.Equal(24, j.breakForce));
		GameObject wheel = run.Find("Robot1/BoxFeet/Box2");
		Assert.Equal(("Player1LeftFootGround", "Player1LeftFootGround"), (wheel.tag, LayerMask.LayerToName(wheel.layer)));
		Assert.Equal(("Player2Mace", "Player2Mace"), (run.Find("Robot2/BoxMace/Box0").tag, LayerMask.LayerToName(run.Find("Robot2/BoxMace/Box0").layer)));
		run.Saw("text GUI/Round: \"Round 1\"");
		// The key hint sits at the centre against the CPU and at the left quarter in two-player
		// mode. The arrow hint is shown only in two-player mode.
		Assert.Equal(cpu ? new Vector3(0.5f, 0.55f, 2) : new Vector3(0.25f, 0.55f, 2), run.Find("GUI/AD").transform.position);
		Assert.Equal(1, Get<GUIText>(run, "GUI/AD").material.color.a);
		Assert.Equal(cpu ? 0 : 1, Get<GUIText>(run, "GUI/Arrows").material.color.a);
		// Input is still off during the round call.
		Assert.False(run.Find("Robot1").GetComponentInChildren<MaceGenerator>().CanControlPlayer1);
		// 2.5 more seconds reach "Fight!" and control.
		run.Do("wait 2.5");
		run.Saw("text GUI/Round: \"Fight!\"");
		Assert.False(Get<GUIText>(run, "GUI/Round").enabled);
		Assert.True(run.Find("Robot1").GetComponentInChildren<MaceGenerator>().CanControlPlayer1);
		FeetGenerator feet2 = run.Find("Robot2").GetComponentInChildren<FeetGenerator>();
		// Robot2's feet are driven by the CPU or by player 2, never both.
		Assert.Equal((cpu, !cpu), (feet2.CanCPUControl, feet2.CanControlPlayer2));
	}

	/// <summary>
	/// Each row: player, movement axis, jump key, a feet box to watch, reverse key, and the x where
	/// holding the axis stops.
	/// </summary>
	[Theory]
	[InlineData(1, "HorizontalPlayer1", "W", "Robot1/BoxFeet/Box2", "Space", 20)]
	[InlineData(2, "HorizontalPlayer2", "UpArrow", "Robot2/BoxFeet/Box0", "RightControl", 16)]
	public void F3_PlayersMoveWithinTheArenaJumpFromTheGroundAndReverseTheMace(int p, string axis, string jump, string wheelPath, string reverse, float edge)
	{
		var run = Vs(false);
		Transform robot = run.Find("Robot" + p).transform;
		float x = robot.position.x;
		run.Do("axis " + axis + " 1", "wait 1", "axis " + axis + " 0");
		Assert.Equal(x + 3.6f, robot.position.x, 3); // six feet boxes of speed 6: 36 / 10 units a second
		run.Do("axis " + axis + " 1", "wait 10", "axis " + axis + " 0");
		// Held for ten more seconds, the robot stops at x 20 for player 1 and x 16 for player 2.
		Assert.Equal(edge, robot.position.x, 3);
		Rigidbody wheel = run.Find(wheelPath).rigidbody;
		// Lifted 2 units off the ground, the wheel gets no impulse from the jump.
		robot.position += Vector3.up * 2;
		run.Do("key " + jump, "wait 0.02"); // a press is taken at the next physics step
		Assert.Equal(Vector3.zero, wheel.velocity);
		robot.position -= Vector3.up * 2;
		run.Do("key " + jump, "wait 0.02");
		Assert.Equal(10, wheel.velocity.y, 3); // an impulse of 50 on a wheel of mass 5
		HingeJoint hinge = Get<HingeJoint>(run, "Robot" + p + "/BoxMace/Box0");
		float speed = hinge.motor.targetVelocity;
		// Two presses before one physics step reverse the motor only once.
		run.Do("key " + reverse, "key " + reverse, "wait 0.02");
		Assert.Equal(-speed, hinge.motor.targetVelocity);
		// After 0.1 seconds, one more press turns it back.
		run.Do("wait 0.1", "key " + reverse, "wait 0.02");
		Assert.Equal(speed, hinge.motor.targetVelocity);
	}

	[Fact]
	public void F4_TheCpuKeepsItsDistanceApproachesWaitsAndNeverJumps()
	{
		var run = Vs(true);
		Transform cpu = run.Find("Robot2").transform, player = run.Find("Box0Player1").transform;
		// By the time of control, the CPU has already moved left of its start at 8.
		Assert.True(cpu.position.x < 8);
		// Places player 1's core 3 units left of the CPU's core.
		player.position = run.Find("Box0Player2").transform.position - Vector3.right * 3;
		bool approached = false;
		// Steps physics up to 50 times until one step increases the CPU's x. With the player to
		// its left, that step moves it away from the player.
		for (int i = 0; i < 50 && !approached; i++)
		{
			float x = cpu.position.x;
			run.Game.Step();
			approached = cpu.position.x > x;
		}
		Assert.True(approached);
		// Dropping the player 3 units makes the CPU hold its x.
		player.position += Vector3.down * 3;
		run.Game.Step();
		float waiting = cpu.position.x;
		// Both players' jump keys are pressed, yet every CPU feet body keeps zero velocity.
		run.Do("key UpArrow", "key W", "wait 0.5");
		Assert.Equal(waiting, cpu.position.x);
		Assert.All(cpu.Find("BoxFeet").GetComponentsInChildren<Rigidbody>(), b => Assert.Equal(Vector3.zero, b.velocity));
	}

	[Fact]
	public void F5_HitsWeakenJointsByTheHittersStrengthBrokenBoxesDieAndGroundedBoxesFade()
	{
		var run = Vs(false);
		FixedJoint joint = Get<FixedJoint>(run, "Robot2/BoxBody/Box1");
		run.Do("hit Robot2/BoxBody/Box1 Robot1/BoxMace/Box5");
		// The joint starts at 18. A hit from a mace box of strength 5 leaves 18 − 5 = 13.
		Assert.Equal(13, joint.breakForce);
		GameObject box = run.Find("Robot2/BoxBody/Box1");
		Assert.Equal("Boxes/Textures/Mouths/boca 3", box.renderer.materials[2].mainTexture.name);
		// Three more hits take it through 8 and 3 to below zero, and the joint is destroyed.
		run.Do("hit Robot2/BoxBody/Box1 Robot1/BoxMace/Box5", "hit Robot2/BoxBody/Box1 Robot1/BoxMace/Box5", "hit Robot2/BoxBody/Box1 Robot1/BoxMace/Box5");
		Assert.False(joint);
		Assert.Equal(("Untagged", true), (box.tag, box.rigidbody.useGravity));
		Assert.Null(box.transform.parent);
		Assert.Equal("Boxes/Textures/Eyes/Muertico", box.renderer.materials[1].mainTexture.name);
		run.Saw("Kongregate stat: TotalNumberOfKilledFaceCubes = 1");
		run.Do("hit /Box1 Background/Ground", "wait 0.5");
		Assert.InRange(box.renderer.materials[0].color.a, 0.01f, 0.99f);
		run.Do("wait 2.6");
		Assert.False(box);
		run.Saw("Kongregate stat: TotalNumberOfFaceCubesHitGround = 1");
		// The mace hinge (type B, constitution sum 28): another robot's box takes strength x20 from the
		// hinge and strength from its joint; the ground, without stats, takes 2 and 1.
		HingeJoint hinge = Get<HingeJoint>(run, "Robot2/BoxMace/Box0");
		joint = Get<FixedJoint>(run, "Robot2/BoxMace/Box0");
		run.Do("hit Robot2/BoxMace/Box0 Robot1/BoxBody/Box3");
		// The type B mace has seven boxes of 4, a sum of 28. The hinge starts at 280 and loses 5 ×
		// 20, giving 180. The joint starts at 56 and loses 5, giving 51.
		Assert.Equal((180f, 51f), (hinge.breakForce, joint.breakForce));
		run.Do("hit Robot2/BoxMace/Box0 Background/Ground");
		Assert.Equal((178f, 50f), (hinge.breakForce, joint.breakForce));
	}

	[Fact]
	public void F6_KnockoutsScoreToThreeWithSlowMotionOnTheLoserThenTheWinnerLoads()
	{
		var run = Arcade(0);
		GameObject loser = run.Find("Box0Player2");
		// A core touching the ground slows time to a quarter and points the camera at the loser's
		// core.
		run.Do("hit Box0Player2 Background/Ground");
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Same(loser.transform, Camera.main.GetComponent<Camera2D>().Target);
		run.Do("wait 3");
		// At arcade level 0 the CPU's face is 3, so this is face 3's texture.
		Assert.Equal("Boxes/Textures/Friends/3/3,5", loser.renderer.materials[0].mainTexture.name);
		run.Do("wait 11");
		Assert.Equal(1, Time.timeScale);
		run.Saw("text GUI/Player: \"Player 1\"");
		run.Saw("Kongregate stat: Player1FightsWon = 1");
		Assert.Equal(Vector3.one, run.Find("GUI/Stars/P1/Star1/Fill").transform.localScale);
		// The order P2, P1, P2 leaves the score at 2-1 with no Winner scene. The next P2 loss
		// makes it 3-1.
		KO(run, 1);
		run.Saw("text GUI/Player: \"CPU\"");
		// Losing a single round clears UnbeatenFights.
		Assert.False(PlayerPrefsX.GetBool("UnbeatenFights"));
		Assert.Equal(Vector3.one, run.Find("GUI/Stars/P2/Star1/Fill").transform.localScale);
		KO(run, 2);
		Assert.Empty(run.Seen("scene Winner loaded"));
		KO(run, 2);
		run.Saw("scene Winner loaded");
		Assert.Equal((3, 1), (Find<GameManager>().Robot1Score, Find<GameManager>().Robot2Score));
		// These objects carry over into the Winner scene. No box physics remains there.
		foreach (string kept in new[] { "GameManager", "GUI/Stars/P1/Star3", "GUI/Player", "Robot1", "Robot2" }) Assert.NotNull(run.Find(kept));
		Assert.Null(Find<FriendlyBoxPhysics>());
	}

	[Fact]
	public void F7_PauseStopsTimeAfterItsFadeAndASecondClickRestoresIt()
	{
		var run = Arcade(0);
		run.Do("click PauseButton");
		// The button's text switches at once, but time stops only once the 0.4-second fade ends.
		Assert.Equal(("Resume", 1f), (Get<GUIText>(run, "PauseButton").text, Time.timeScale));
		run.Saw("pause Music/Junkyard on MusicManager");
		run.Do("wait 0.4");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.4f, Get<GUITexture>(run, "iTween Camera Fade").color.a, 3);
		Vector3 at = run.Find("Robot1").transform.position;
		// Holding the axis while paused moves nothing.
		run.Do("axis HorizontalPlayer1 1", "wait 1", "axis HorizontalPlayer1 0");
		Assert.Equal(at, run.Find("Robot1").transform.position);
		run.Do("click PauseButton", "wait 0.4");
		Assert.Equal(("Pause", 1f), (Get<GUIText>(run, "PauseButton").text, Time.timeScale));
		// One play at the fight's start and one on resume.
		Assert.Equal(2, run.Seen("play Music/Junkyard on MusicManager").Count);
		Assert.Equal(0, Get<GUITexture>(run, "iTween Camera Fade").color.a, 3);
	}

	[Fact]
	public void F8_MenuInTheFightUnpausesSavesTheArcadeLevelAndLeavesForTheTitle()
	{
		var run = Arcade(1);
		// Deleting the key makes the menu's own save visible.
		PlayerPrefs.DeleteKey("ArcadeLevel");
		run.Do("click PauseButton", "wait 0.4", "click MenuText", "wait 3");
		Assert.Equal(2, run.Seen("text PauseButton: \"Pause\"").Count);
		run.Saw("scene TitleScreen loaded");
		// Leaving through the menu resets time to normal and saves the current level, 1.
		Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("ArcadeLevel")));
		foreach (string gone in new[] { "Robot1", "Robot2", "GUI", "GameManager" }) Assert.Null(run.Find(gone));
		// Exactly one GeneralManager exists once the title loads again.
		Assert.Single(Object.FindObjectsOfType(typeof(GeneralManager)));
	}

	[Fact]
	public void F9_TheCameraFollowsTheMidpointAndWidensWithTheDistanceUntilSomeoneLoses()
	{
		var run = Vs(true);
		Transform p1 = run.Find("Box0Player1").transform, p2 = run.Find("Box0Player2").transform;
		Camera cam = Camera.main;
		p1.position += Vector3.left * 6;
		run.Do("wait 1");
		// The expected zoom is 5.8 plus half the distance over 3.6. For cores 18 apart, that is
		// 5.8 + 9 / 3.6 = 8.3.
		float mid = (p1.position.x + p2.position.x) / 2, size = 5.8f + (p2.position.x - p1.position.x) / 2 / 3.6f;
		Assert.Equal(mid, run.Find("DummyMidPoint").transform.position.x, 3);
		// The camera's x is checked only to one decimal place.
		Assert.Equal(mid, cam.transform.position.x, 1);
		Assert.Equal(size, cam.orthographicSize, 3);
		// After a knockout, moving the cores further apart no longer widens the view.
		run.Do("hit Box0Player2 Background/Ground", "wait 0.5");
		p1.position += Vector3.left * 4;
		run.Do("wait 0.1");
		Assert.True(cam.orthographicSize < size);
	}

	/// <summary>
	/// Each row: mode, round losers, the shown winner, the matches-won stat (none for a CPU win),
	/// and the winner's number. In the last row P1 loses three of four rounds.
	/// </summary>
	[Theory]
	[InlineData(true, new[] { 2, 2, 2 }, "Player 1", "Player1MatchesWon", 1)]
	[InlineData(true, new[] { 1, 1, 1 }, "CPU", null, 2)]
	[InlineData(false, new[] { 1, 2, 1, 1 }, "Player 2", "Player2MatchesWon", 2)]
	public void W1_TheWinnerScreenShowsTheWinnerWithConfettiAndTipsTheLoser(bool cpu, int[] losers, string text, string stat, int winner)
	{
		var run = KO(Vs(cpu), losers).Do("wait 5");
		Assert.Equal(text, Get<GUIText>(run, "GUI/Player").text);
		WinnerBox won = Get<WinnerBox>(run, "WinnerBox" + winner), lost = Get<WinnerBox>(run, "WinnerBox" + (3 - winner));
		Assert.Equal((true, false), (won.IAmWinner, lost.IAmWinner));
		run.Saw("emit ConfettiBox" + won.RobotFace + ": on");
		// The loser's box lies at z 270 when player 1 wins and at 90 otherwise.
		Assert.Equal(winner == 1 ? 270 : 90, lost.transform.eulerAngles.z, 1);
		Assert.Equal("Boxes/Textures/Friends/" + lost.RobotFace + "/" + lost.RobotFace + ",5", lost.renderer.material.mainTexture.name);
		Assert.Equal(stat != null, Kongregate.Submitted.Any(s => s.Key == stat));
		// No other matches-won stat may appear.
		Assert.DoesNotContain(Kongregate.Submitted, s => s.Key.EndsWith("MatchesWon") && s.Key != stat);
		run.Saw("play Music/Win on MusicManager");
		Assert.Equal(new Vector3(-3, -4, 0), run.Find("RematchButton").transform.position);
	}

	[Theory]
	[InlineData("RematchButton", "scene Fight loaded")]
	[InlineData("Menu", "scene TitleScreen loaded")]
	public void W2_InVsRematchReloadsTheFightKeepingTheCpuRobotAndMenuLeavesForTheTitle(string button, string scene)
	{
		var run = KO(Vs(true), 2, 2, 2).Do("wait 5");
		GameObject cpu = run.Find("Robot2");
		run.Do("click " + button, "wait 3");
		run.Saw(scene);
		// Menu leaves no GameManager; the rematch leaves exactly one.
		Assert.Equal(button == "Menu" ? 0 : 1, Object.FindObjectsOfType(typeof(GameManager)).Length);
		if (button == "Menu")
		{
			// the title starts afresh: no robots kept, one GeneralManager, built by the title
			Assert.Null(run.Find("Robot1"));
			Assert.False(Find<GeneralManager>().VersusCPU);
			return;
		}
		Assert.Equal(0, Find<GameManager>().Robot1Score);
		// The same CPU robot object survives the reload.
		Assert.Same(cpu, run.Find("Robot2"));
		Assert.True(cpu.GetComponent<Robot>().IAmCPU);
		Assert.Null(run.Find("RobotCPU"));
		Assert.Null(run.Find("Rematch"));
	}

	[Fact]
	public void W3_AnArcadeWinSavesTheNextLevelAndContinueFightsIt()
	{
		var run = KO(Arcade(0), 2, 2, 2).Do("wait 5");
		// Winning level 0 saves level 1.
		Assert.Equal(1, PlayerPrefs.GetInt("ArcadeLevel"));
		// Continue takes the button spot at (-3, -4, 0) and Rematch is moved to x 30. A loss swaps
		// the two.
		Assert.Equal(new Vector3(-3, -4, 0), run.Find("Continue").transform.position);
		Assert.Equal(30, run.Find("RematchButton").transform.position.x);
		run.Do("click Continue", "wait 3");
		run.Saw("text MatchText: \"Arcade match 2/4");
		Assert.Equal(4, Get<Robot>(run, "Robot2").RobotFace);
	}

	[Fact]
	public void W3_AnArcadeLossClearsUnbeatenAndOffersTheRematch()
	{
		var run = KO(Arcade(0), 1, 1, 1).Do("wait 5");
		Assert.False(PlayerPrefsX.GetBool("Unbeaten"));
		// A loss keeps the level at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ArcadeLevel"));
		Assert.Equal(new Vector3(-3, -4, 0), run.Find("RematchButton").transform.position);
		Assert.Equal(30, run.Find("Continue").transform.position.x);
	}

	[Fact]
	public void W3_WinningTheFinalArcadeFightEndsTheRunAndLoadsTheOutro()
	{
		// Rounds go P2, P1, P2, P2, so the player wins 3-1. The match is won but one round was
		// lost, which decides which of the two stats is submitted.
		var run = KO(Arcade(3), 2, 1, 2, 2).Do("wait 9");
		run.Saw("text GUI/Player: \"...\"");
		run.Saw("scene Outro loaded");
		string[] stats = Kongregate.Submitted.Select(s => s.Key).ToArray();
		Assert.Contains("ArcadeModeWon", stats);
		Assert.Contains("ArcadeModeWonWithoutLosingAMatch", stats);
		Assert.DoesNotContain("ArcadeModeWonWithoutLosingAFight", stats);
		Assert.True(PlayerPrefsX.GetBool("WonGame"));
		// The arcade level key is deleted, not reset.
		Assert.False(PlayerPrefs.HasKey("ArcadeLevel"));
		foreach (string gone in new[] { "Robot1", "Robot2", "GUI", "GameManager", "GeneralManager" }) Assert.Null(run.Find(gone));
	}
}
