/*
 * Tests that start at the title screen, reach the robot creator the way a player would, and check
 * what the creator does. A GameRun sends click, drag, enter, exit and wait commands, and the tests
 * then read scene objects, GeneralManager state, PlayerPrefs and the logged events that Saw and
 * Seen check. The helpers build the shared path: Creator opens the scene, Start picks a face, an
 * option and a type, Drop places one free box, and Slots lists every slot path. SaveBefore writes
 * a robot into a save slot before the creator reads the slots. Boxes are renamed so that commands
 * can reach them by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The robot creator (scene 2), reached from the title as a player would.</summary>
public class CreatorTests
{
	/// <summary>
	/// The default button enters VS mode. The 3.5-second wait lets the creator scene load and fade
	/// in before the first click.
	/// </summary>
	static GameRun Creator(string button = "VS/VSPlayerButton")
	{
		return new GameRun("TitleScreen").Menu(button).Do("wait 3.5");
	}

	/// <summary>A face, then create / auto / load, then (unless loading) the robot type.</summary>
	static GameRun Start(GameRun run, int face, string option, string type = null)
	{
		// Each one-second wait lets the panel just clicked slide away before the next click.
		run.Do("click RobotFace/Face" + face, "wait 1", "click RobotOptions/" + option, "wait 1");
		// A null type skips the type click, which is what the Load option needs. The run is
		// returned either way so calls can be chained.
		return type == null ? run : run.Do("click RobotType/" + type, "wait 3.5");
	}

	static GeneralManager Gm(GameRun run) { return run.Find("GeneralManager").GetComponent<GeneralManager>(); }
	static Robot Bot(GameRun run, string name = "Robot") { return run.Find(name).GetComponent<Robot>(); }
	static string Text(GameRun run, string path) { return run.Find(path).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Alpha is read here to tell whether a button or panel is shown, since hidden elements have
	/// alpha 0.
	/// </summary>
	static Color Colour(GameRun run, string path) { return run.Find(path).renderer.material.color; }
	/// <summary>
	/// Alpha is dropped so that only the colour band of a bar is compared.
	/// </summary>
	static (float, float, float) Rgb(GameRun run, string path) { Color c = Colour(run, path); return (c.r, c.g, c.b); }
	/// <summary>
	/// Panels that are off view sit at world x 20 or 50, so x alone tells whether one is shown.
	/// </summary>
	static float X(GameRun run, string path) { return run.Find(path).transform.position.x; }

	/// <summary>
	/// The outer index is the section in the same order Slots and SaveBefore use: 0 body, 1 mace, 2
	/// feet.
	/// </summary>
	static FriendlyBoxInfo[][] Infos(Robot robot)
	{
		return new[] { robot.GetComponentInChildren<BodyGenerator>().BoxesInfo, robot.GetComponentInChildren<MaceGenerator>().BoxesInfo,
			robot.GetComponentInChildren<FeetGenerator>().BoxesInfo };
	}

	/// <summary>
	/// Only boxes that can still be dragged count, so placed boxes drop out. The order is whatever
	/// FindObjectsOfType returns, so index 0 is not a particular box.
	/// </summary>
	static DraggableBox[] Free()
	{
		return Object.FindObjectsOfType(typeof(DraggableBox)).Cast<DraggableBox>().Where(b => b.CanBeDragged).ToArray();
	}

	/// <summary>Drags a free box of the batch to a slot (or anything else) and waits for the next batch.</summary>
	static DraggableBox Drop(GameRun run, string target, float wait = 3.5f)
	{
		// The box gets the name Pick so the drag command can address it. It is renamed to Placed
		// afterwards so a later Pick lookup finds only the next chosen box.
		DraggableBox box = Free()[0];
		box.name = "Pick";
		run.Do("drag Pick to " + target, "wait " + wait);
		box.name = "Placed";
		return box;
	}

	/// <summary>Sections and slots of a type, in the order of the generators' BoxesInfo (body 0 is the face core).</summary>
	static (string path, int section, int pos)[] Slots(string type)
	{
		// Slot counts per section: type A has 10 body, 9 mace and 6 feet slots; type B has 10, 7
		// and 6.
		int[] counts = type == "A" ? new[] { 10, 9, 6 } : new[] { 10, 7, 6 };
		string[] names = { "Body", "Mace", "Feet" };
		// Body starts at slot 1 because slot 0 is the face core, so type A gives 9+9+6 = 24 slot
		// paths and type B gives 22. The first path is, for example, FlashingObjectsA/Body/Box1.
		return Enumerable.Range(0, 3).SelectMany(s => Enumerable.Range(s == 0 ? 1 : 0, counts[s] - (s == 0 ? 1 : 0))
			.Select(i => ("FlashingObjects" + type + "/" + names[s] + "/Box" + i, s, i))).ToArray();
	}

	/// <summary>Writes a robot of the type into a slot through the game's SaveManager, before the creator reads the slots.</summary>
	static int[][] SaveBefore(GameRun run, int slot, string type)
	{
		SaveManager sm = run.Find("GeneralManager").GetComponent<SaveManager>();
		// A temporary robot is built from the prefab the SaveManager holds under robotPrefab, so
		// the save uses the game's own robot layout.
		var rob = (GameObject)Object.Instantiate((GameObject)Host.Get(sm, "robotPrefab"));
		rob.GetComponent<Robot>().RobotType = type;
		int[] counts = type == "A" ? new[] { 10, 9, 6 } : new[] { 10, 7, 6 };
		// The stats are fixed but differ per box. For example, mace (s=1) index 2 gets Strength 4,
		// Speed 8, Constitution 8, Eyes 3, Mouth 3 and Accesory 3. Even indices get Accesory -1,
		// which the round-trip test reads back as -1, 3, -1.
		FriendlyBoxInfo[][] infos = counts.Select((n, s) => Enumerable.Range(0, n).Select(i => new FriendlyBoxInfo
			{ Strength = 1 + (i + s) % 10, Speed = 1 + (i * 3 + s) % 10, Constitution = 10 - i, Eyes = 1 + i % 8, Mouth = 1 + i, Accesory = i % 2 == 0 ? -1 : 3 }).ToArray()).ToArray();
		rob.GetComponentInChildren<BodyGenerator>().BoxesInfo = infos[0];
		rob.GetComponentInChildren<MaceGenerator>().BoxesInfo = infos[1];
		rob.GetComponentInChildren<FeetGenerator>().BoxesInfo = infos[2];
		// Only the saved slot in PlayerPrefs survives; the temporary robot is destroyed next.
		sm.SaveRobotInfo(rob.GetComponent<Robot>(), slot);
		Object.Destroy(rob);
		// Only the strengths are returned, one array per section, for the later comparisons.
		return infos.Select(a => a.Select(b => b.Strength).ToArray()).ToArray();
	}

	static void SameStats(FriendlyBoxInfo[][] a, FriendlyBoxInfo[][] b)
	{
		// The comparison is made section by section over all six fields in order, so section
		// lengths must match as well.
		for (int s = 0; s < 3; s++)
			Assert.Equal(a[s].Select(i => (i.Strength, i.Speed, i.Constitution, i.Eyes, i.Mouth, i.Accesory)),
				b[s].Select(i => (i.Strength, i.Speed, i.Constitution, i.Eyes, i.Mouth, i.Accesory)));
	}

	[Fact]
	public void C1_TheCreatorOpensFadedInWithPanelsParkedAndCountersReset()
	{
		GameRun run = Creator();
		run.Saw("scene RobotCreator loaded");
		run.Saw("play Music/RobotCreator");
		// An alpha of 0 on the fade texture means the fade-in has finished.
		Assert.Equal(0f, run.Find("iTween Camera Fade").guiTexture.color.a);
		// Every panel other than the face choice starts parked at x 20.
		foreach (string panel in new[] { "RobotType", "SaveRobotQuestion", "OverwriteRobotQuestion", "LoadRobotQuestion", "SaveLoadSlots", "SkipButton", "StageSelect" })
			Assert.Equal(20f, X(run, panel));
		Assert.Equal(0f, Colour(run, "RobotType/A").a);
		Assert.Equal("Player 1", Text(run, "Player"));
		Assert.Equal("5", Text(run, "SkipButton/SkipsValue"));
		Assert.Equal("Menu", Text(run, "BackButton"));
		foreach (string s in new[] { "Body", "Mace", "Feet" })
		{
			Assert.Equal("0", Text(run, "GUI/" + s + "Stats/Speed/Value"));
			Assert.Equal(0f, run.Find("GUI/" + s + "Stats/Speed/BarValue").transform.localScale.x);
		}
		// In VS mode Face3 is at x 0; the arcade case in C8 expects a local x of 80 instead.
		Assert.Equal(0f, X(run, "RobotFace/Face3"));
		Assert.Equal(CreatorStateEnum.Initial, Gm(run).CurrentCreatorState);
	}

	[Fact]
	public void C2_AFaceClickSetsTheRobotsFaceAndShowsTheOptions()
	{
		GameRun run = Creator().Do("click RobotFace/Face4", "wait 1");
		Assert.Equal(4, Bot(run).RobotFace);
		Assert.Equal(CreatorStateEnum.RobotOptions, Gm(run).CurrentCreatorState);
		Assert.Equal(Vector3.zero, run.Find("RobotOptions").transform.position);
		Assert.Equal(1f, Colour(run, "RobotOptions/Create").a);
		// After a face is chosen, the face row slides out to x 50.
		Assert.Equal(50f, X(run, "RobotFace"));
	}

	[Fact]
	public void C3_ManualBuildFillsEverySlotFromTheDraggedBoxesThenAsksToSave()
	{
		GameRun run = Start(Creator(), 1, "Create", "A");
		// Each batch is four boxes laid out at x -3, -1, 1 and 3.
		Assert.Equal(4, Free().Length);
		Assert.Equal(new[] { -3f, -1f, 1f, 3f }, Free().Select(b => b.transform.position.x).OrderBy(x => x));

		DraggableBox hovered = Free()[0];
		DraggableBoxInfo shown = hovered.GetComponent<DraggableBoxInfo>();
		hovered.name = "Pick";
		Assert.Equal(0f, Colour(run, "GUI/CubeStats/Speed").a);
		run.Do("enter Pick", "wait 1");
		Assert.Equal(1f, Colour(run, "GUI/CubeStats/Speed").a);
		Assert.Equal(shown.Speed.ToString(), Text(run, "GUI/CubeStats/Speed/Value"));
		Assert.Equal(shown.Speed / 10f, run.Find("GUI/CubeStats/Speed/BarValue").transform.localScale.x);
		// A cube's bar band is red (1,0,0) for 4 or less, yellow (1,1,0) for 5 or 6, and green
		// (0,1,0) from 7. For example, a speed of 5 gives (1,1,0).
		Assert.Equal((shown.Speed <= 4 ? 1f : shown.Speed < 7 ? 1f : 0f, shown.Speed <= 4 ? 0f : 1f, 0f), Rgb(run, "GUI/CubeStats/Speed/BarValue/Value"));
		Free()[1].name = "Next"; // hovered while the stats still show: the bars stay visible
		run.Do("enter Next", "wait 1");
		Assert.Equal(1f, Colour(run, "GUI/CubeStats/Speed/BarValue/Value").a);
		// Leaving the first box hides the stats even though the second box was entered after it.
		run.Do("exit Pick");
		Assert.Equal(0f, Colour(run, "GUI/CubeStats/Speed").a);

		Vector3 from = hovered.transform.position;
		// Player is not a slot, so the box returns to where it was picked up and can still be
		// dragged.
		Drop(run, "Player", 1);
		Assert.Equal(from, hovered.transform.position);
		Assert.True(hovered.CanBeDragged);

		int bodyStrength = 0;
		var slots = Slots("A");
		// The loop fills the slots in BoxesInfo order, checking each time that the box lands on
		// the slot and that the slot's flashing marker moves 50 to the right.
		foreach (var (path, section, pos) in slots)
		{
			DraggableBox box = Free()[0];
			DraggableBoxInfo info = box.GetComponent<DraggableBoxInfo>();
			DraggableBoxFace face = box.GetComponent<DraggableBoxFace>();
			Vector3 at = run.Find(path).transform.position;
			Drop(run, path);
			Assert.Equal(at, box.transform.position);
			Assert.Equal(at.x + 50, run.Find(path).transform.position.x, 3);
			// The dropped box's stats and face parts are stored at the robot's
			// BoxesInfo[section][pos].
			FriendlyBoxInfo stored = Infos(Bot(run))[section][pos];
			Assert.Equal((info.Strength, info.Speed, info.Constitution, face.Eyes, face.Mouth, face.Accesory),
				(stored.Strength, stored.Speed, stored.Constitution, stored.Eyes, stored.Mouth, stored.Accesory));
			if (section == 0) bodyStrength += info.Strength;
			// Each drop brings a new batch of four boxes, except the drop into the last slot,
			// after which no free boxes remain.
			Assert.Equal(path == slots[^1].path ? 0 : 4, Free().Length);
		}
		Assert.Equal(bodyStrength.ToString(), Text(run, "GUI/BodyStats/Strength/Value"));
		// The body strength bar is scaled as the sum over 100. For example, a sum of 54 gives
		// 0.54.
		Assert.Equal(bodyStrength / 100f, run.Find("GUI/BodyStats/Strength/BarValue").transform.localScale.x, 4);
		Assert.Equal(24, run.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount);
		Assert.Equal(CreatorStateEnum.SaveRobotQuestion, Gm(run).CurrentCreatorState);
		Assert.Equal(new Vector3(0, 0, -2), run.Find("SaveRobotQuestion").transform.position);
		Assert.Equal(1f, Colour(run, "SaveRobotQuestion/Yes").a);
		run.Saw("Kongregate stat: TotalNumberOfRobotsManuallyCreated = 1");
	}

	[Fact]
	public void C4_AutomaticRobotIsDrawnBoxByBoxAndCanBeRedoneRetypedOrUsed()
	{
		GameRun run = Start(Creator(), 2, "Auto", "B");
		FriendlyBoxInfo[][] infos = Infos(Bot(run));
		// The lengths include body slot 0, so a type B robot has 10, 7 and 6 entries.
		Assert.Equal(new[] { 10, 7, 6 }, infos.Select(a => a.Length));
		Assert.All(infos[0], i => Assert.InRange(i.Strength, 4, 10));
		// 22 physics boxes, one for each of type B's slots.
		Assert.Equal(22, Object.FindObjectsOfType(typeof(FriendlyBoxPhysics)).Length);
		int mace = infos[1].Sum(i => i.Constitution);
		Assert.Equal(mace.ToString(), Text(run, "GUI/MaceStats/Constitution/Value"));
		// The mace constitution bar divides by 70, which is seven mace boxes at 10 each.
		Assert.Equal(mace / 70f, run.Find("GUI/MaceStats/Constitution/BarValue").transform.localScale.x, 4);
		Assert.Equal(new Vector3(0, 0, -2), run.Find("AutoRobotQuestion").transform.position);

		// New draws a fresh robot with the same box count, and the stats follow the new draw.
		run.Do("click AutoRobotQuestion/New", "wait 3");
		Assert.Equal(22, Object.FindObjectsOfType(typeof(FriendlyBoxPhysics)).Length);
		Assert.Equal(Infos(Bot(run))[1].Sum(i => i.Constitution).ToString(), Text(run, "GUI/MaceStats/Constitution/Value"));

		// No returns to the type choice, removes the drawn boxes and zeroes the stats.
		run.Do("click AutoRobotQuestion/No", "wait 1.5");
		Assert.Equal(CreatorStateEnum.SelectType, Gm(run).CurrentCreatorState);
		Assert.Empty(Object.FindObjectsOfType(typeof(FriendlyBoxPhysics)));
		Assert.Equal("0", Text(run, "GUI/MaceStats/Constitution/Value"));

		// Accepting the robot renames it Robot1 and removes its physics boxes.
		run.Do("click RobotType/A", "wait 3", "click AutoRobotQuestion/Yes", "wait 2");
		Assert.Equal("A", Bot(run, "Robot1").RobotType);
		Assert.Equal(new[] { 10, 9, 6 }, Infos(Bot(run, "Robot1")).Select(a => a.Length));
		Assert.Empty(Object.FindObjectsOfType(typeof(FriendlyBoxPhysics)));
	}

	[Fact]
	public void C5_SaveWritesTheSlotAndAUsedSlotAsksToOverwrite()
	{
		GameRun run = Start(Creator(), 1, "Create", "A");
		// The count is set one short of type A's 24 slots, so a single drop into any slot finishes
		// the build.
		run.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 23;
		Drop(run, "FlashingObjectsA/Feet/Box2", 1);
		run.Do("click SaveRobotQuestion/Yes", "wait 1");
		Assert.Equal(CreatorStateEnum.SaveRobot, Gm(run).CurrentCreatorState);
		Assert.Equal(Vector3.zero, run.Find("SaveLoadSlots").transform.position);
		Assert.Empty(Object.FindObjectsOfType(typeof(DraggableBox)));
		FriendlyBoxInfo[][] built = Infos(Bot(run));

		run.Do("click SaveLoadSlots/Slot2", "wait 1.5");
		// Saved values sit under PlayerPrefs keys ending in the slot number; the section arrays
		// are read with PlayerPrefsX.
		Assert.Equal("Robot2", PlayerPrefs.GetString("RobotName2"));
		Assert.Equal("A", PlayerPrefs.GetString("RobotType2"));
		Assert.Equal(built[0].Select(i => i.Strength), PlayerPrefsX.GetIntArray("RobotBodySTR2"));
		Assert.Equal(built[1].Select(i => i.Mouth), PlayerPrefsX.GetIntArray("RobotMaceMouth2"));
		Assert.Equal(built[2].Select(i => i.Accesory), PlayerPrefsX.GetIntArray("RobotLegsAccesory2"));
		Assert.Equal("RobotCreator/Textures/Slots/Saved/savedSlot2", run.Find("SaveLoadSlots/Slot2").renderer.material.mainTexture.name);
		Assert.Equal("Robot1", Bot(run, "Robot1").name);

		// Player 2 (VS Player) builds a type B robot and picks the same slot.
		Start(run, 2, "Create", "B");
		// The count is set to 21 of type B's 22 slots, so one drop completes this robot.
		run.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 21;
		Drop(run, "FlashingObjectsB/Mace/Box6", 1);
		run.Do("click SaveRobotQuestion/Yes", "wait 1", "click SaveLoadSlots/Slot2", "wait 1");
		Assert.Equal(CreatorStateEnum.OverwriteRobotQuestion, Gm(run).CurrentCreatorState);
		Assert.Equal(new Vector3(0, 0, -2), run.Find("OverwriteRobotQuestion").transform.position);
		// While the overwrite question is open, the chosen slot is dimmed to 0.9 alpha.
		Assert.Equal(0.9f, Colour(run, "SaveLoadSlots/Slot2").a, 3);

		run.Do("click OverwriteRobotQuestion/No", "wait 1");
		Assert.Equal(CreatorStateEnum.SaveRobot, Gm(run).CurrentCreatorState);
		Assert.Equal(1f, Colour(run, "SaveLoadSlots/Slot2").a);
		// Declining the overwrite leaves slot 2 holding the type A robot.
		Assert.Equal("A", PlayerPrefs.GetString("RobotType2"));

		run.Do("click SaveLoadSlots/Slot2", "wait 1", "click OverwriteRobotQuestion/Yes", "wait 2");
		Assert.Equal("B", PlayerPrefs.GetString("RobotType2"));
		Assert.Equal(Infos(Bot(run, "Robot2"))[1].Select(i => i.Speed), PlayerPrefsX.GetIntArray("RobotMaceSPD2"));
		// Once both VS players have a robot, the stage choice is shown.
		Assert.Equal(Vector3.zero, run.Find("StageSelect").transform.position);
	}

	[Fact]
	public void C5_NoAtTheSaveQuestionKeepsTheRobotUnsaved()
	{
		GameRun run = Start(Creator("Difficulty/EasyButton"), 3, "Create", "B");
		run.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 21;
		Drop(run, "FlashingObjectsB/Body/Box9", 1);
		run.Do("click SaveRobotQuestion/No", "wait 1.5");
		// No save key is written when the player declines to save.
		Assert.DoesNotContain(PlayerPrefs.All(), kv => kv.Key.StartsWith("RobotName"));
		Assert.Equal("Player1", Bot(run, "Robot1").tag);
		Assert.Empty(Object.FindObjectsOfType(typeof(DraggableBox)));
	}

	[Fact]
	public void C6_LoadShowsASavedRobotWithTheChosenFaceAndTakesItOnYes()
	{
		var run = new GameRun("TitleScreen");
		// The slot is written before the creator scene loads, so the creator sees it as a saved
		// slot.
		int[][] strengths = SaveBefore(run, 3, "B");
		Start(run.Menu("VS/VSPlayerButton").Do("wait 3.5"), 5, "Load");
		Assert.Equal(CreatorStateEnum.LoadRobot, Gm(run).CurrentCreatorState);
		Assert.All(Object.FindObjectsOfType(typeof(SlotButton)).Cast<SlotButton>(), s => Assert.False(s.SavingMode));

		// Slot 1 was never saved, so clicking it leaves the creator in the load state.
		run.Do("click SaveLoadSlots/Slot1", "wait 1");
		Assert.Equal(CreatorStateEnum.LoadRobot, Gm(run).CurrentCreatorState);
		Assert.Equal(Vector3.zero, run.Find("SaveLoadSlots").transform.position);

		run.Do("click SaveLoadSlots/Slot3", "wait 3");
		Assert.Equal(CreatorStateEnum.LoadRobotQuestion, Gm(run).CurrentCreatorState);
		// The loaded robot takes the face chosen in this run, not one from the slot.
		Assert.Equal(5, Bot(run).RobotFace);
		Assert.Equal("B", Bot(run).RobotType);
		Assert.Equal(strengths, Infos(Bot(run)).Select(a => a.Select(i => i.Strength).ToArray()));
		// Body slot 0 is left out of the body total. For this slot the body strengths run 1 to 10,
		// so the total shown is 2+…+10 = 54.
		Assert.Equal(strengths[0].Skip(1).Sum().ToString(), Text(run, "GUI/BodyStats/Strength/Value"));
		Assert.Equal(22, Object.FindObjectsOfType(typeof(FriendlyBoxFace)).Length);
		Assert.Equal(new Vector3(0, 0, -2), run.Find("LoadRobotQuestion").transform.position);

		// Declining the load returns to the slot list and resets the stats.
		run.Do("click LoadRobotQuestion/No", "wait 1.5");
		Assert.Equal(CreatorStateEnum.LoadRobot, Gm(run).CurrentCreatorState);
		Assert.Equal("0", Text(run, "GUI/BodyStats/Strength/Value"));

		run.Do("click SaveLoadSlots/Slot3", "wait 3", "click LoadRobotQuestion/Yes", "wait 2");
		Assert.Equal(5, Bot(run, "Robot1").RobotFace);
		Assert.Equal(strengths[2], PlayerPrefsX.GetIntArray("RobotLegsSTR3"));
		// Taking the loaded robot as player 1 moves the creator on to player 2.
		Assert.Equal("Player 2", Text(run, "Player"));
		Assert.Empty(Object.FindObjectsOfType(typeof(FriendlyBoxFace)));
	}

	[Fact]
	public void C7_BackStepsBackFromEachStateAndLeavesForTheTitleFromTheFirstMenu()
	{
		GameRun run = Creator();
		run.Do("click RobotFace/Face1", "wait 1", "click BackButton", "wait 1.5");
		Assert.Equal(CreatorStateEnum.Initial, Gm(run).CurrentCreatorState);
		Assert.Equal(Vector3.zero, run.Find("RobotFace").transform.position);
		// The back button reads Menu only in the initial state.
		Assert.Equal("Menu", Text(run, "BackButton"));

		run.Do("click RobotFace/Face1", "wait 1", "click RobotOptions/Load", "wait 1");
		Assert.Equal("Back", Text(run, "BackButton"));
		run.Do("click BackButton", "wait 1");
		Assert.Equal(CreatorStateEnum.RobotOptions, Gm(run).CurrentCreatorState);
		Assert.Equal(50f, X(run, "SaveLoadSlots"));

		run.Do("click RobotOptions/Create", "wait 1", "click BackButton", "wait 1");
		Assert.Equal(CreatorStateEnum.RobotOptions, Gm(run).CurrentCreatorState);
		Assert.Equal(50f, X(run, "RobotType"));

		run.Do("click RobotOptions/Create", "wait 1", "click RobotType/A", "wait 3.5", "click BackButton", "wait 1.5");
		Assert.Equal(CreatorStateEnum.SelectType, Gm(run).CurrentCreatorState);
		// Going back from a manual build removes the batch and the slot markers.
		Assert.Empty(Object.FindObjectsOfType(typeof(DraggableBox)));
		Assert.Null(GameObject.Find("FlashingObjectsA/Body"));

		run.Do("click BackButton", "wait 1", "click RobotOptions/Auto", "wait 1", "click RobotType/B", "wait 3");
		Assert.Equal(CreatorStateEnum.CreateAutoRobot, Gm(run).CurrentCreatorState);
		run.Do("click BackButton", "wait 1.5");
		Assert.Equal(CreatorStateEnum.SelectType, Gm(run).CurrentCreatorState);
		Assert.Empty(Object.FindObjectsOfType(typeof(FriendlyBoxPhysics)));

		run.Do("click BackButton", "wait 1", "click BackButton", "wait 1.5");
		Assert.Equal(CreatorStateEnum.Initial, Gm(run).CurrentCreatorState);
		Assert.Equal("Menu", Text(run, "BackButton"));
		GeneralManager first = Gm(run);
		run.Do("click BackButton", "wait 1");
		run.Saw("scene TitleScreen loaded");
		// A destroyed Unity object converts to false, so the old GeneralManager was destroyed on
		// the return to the title, and only one GeneralManager remains.
		Assert.False(first);
		Assert.Single(Object.FindObjectsOfType(typeof(GeneralManager)));
	}

	[Theory]
	[InlineData("VS/VSPlayerButton")]
	[InlineData("Difficulty/EasyButton")]
	[InlineData("ArcadeOptions/NewGame")]
	public void C8_AfterPlayerOnesRobotTheModeDecidesWhatFollows(string mode)
	{
		GameRun run = Creator(mode);
		bool arcade = mode.StartsWith("Arcade");
		// In arcade mode the face row is laid out differently, with Face3 at local x 80.
		Assert.Equal(arcade ? 80f : 0f, run.Find("RobotFace/Face3").transform.localPosition.x);
		Start(run, 2, "Auto", "A").Do("click AutoRobotQuestion/Yes", "wait 2");
		Robot one = Bot(run, "Robot1");
		Assert.Equal(("Player1", "Player1"), (one.tag, LayerMask.LayerToName(one.gameObject.layer)));
		Assert.All(new[] { "BoxBody", "BoxMace", "BoxFeet" }, p => Assert.Equal("Player1", one.transform.Find(p).tag));
		// Player 1 controls only its own robot and swings the mace on the right.
		Assert.Equal((true, false, MaceSide.Right), (one.CanControlPlayer1, one.CanControlPlayer2, one.TheSide));
		if (mode == "VS/VSPlayerButton")
		{
			// The editing robot is moved to x 6 for player 2's build.
			Assert.Equal(new Vector3(6, 0, 0), run.Find("Robot").transform.position);
			Assert.True(X(run, "RobotFace/Face2") >= 50, "player 1's face is out of view");
			Assert.Equal("Player 2", Text(run, "Player"));
			Start(run, 3, "Auto", "B").Do("click AutoRobotQuestion/Yes", "wait 2");
			Robot two = Bot(run, "Robot2");
			Assert.Equal(("Player2", "Player2", "Player2"), (two.tag, LayerMask.LayerToName(two.gameObject.layer), two.transform.Find("BoxMace").tag));
			// Player 2's robot gets the opposite controls, the left side and its own chosen face.
			Assert.Equal((false, true, MaceSide.Left, 3), (two.CanControlPlayer1, two.CanControlPlayer2, two.TheSide, two.RobotFace));
		}
		if (arcade)
		{
			run.Do("wait 1");
			run.Saw("scene Fight loaded");
			// In arcade mode the robot is stored in slot 7, and play starts at level 0 in the
			// Junkyard.
			Assert.Equal("A", PlayerPrefs.GetString("RobotType7"));
			Assert.Equal(0, PlayerPrefs.GetInt("ArcadeLevel", -1));
			Assert.Equal(2, PlayerPrefs.GetInt("ArcadeRobotFace"));
			Assert.Equal(BackgroundTags.Junkyard, Gm(run).StageSelected);
		}
		else
		{
			Assert.Equal(Vector3.zero, run.Find("StageSelect").transform.position);
			Assert.Equal(1f, Colour(run, "StageSelect/City").a);
			Assert.Empty(run.Seen("scene Fight loaded"));
		}
	}

	[Theory]
	[InlineData("Factory")]
	[InlineData("Random")]
	public void C9_TheFirstStageChoiceIsKeptAndTheFightLoadsWithTheRobots(string stage)
	{
		GameRun run = Start(Creator("Difficulty/EasyButton"), 1, "Auto", "A").Do("click AutoRobotQuestion/Yes", "wait 2");
		// A second stage click 0.2 seconds later does not replace the first choice, and the fight
		// loads only once.
		run.Do("click StageSelect/" + stage, "wait 0.2", "click StageSelect/City", "wait 2");
		Assert.Single(run.Seen("scene Fight loaded"));
		BackgroundTags chosen = Gm(run).StageSelected;
		// Random is resolved to a concrete stage before the fight.
		Assert.NotEqual(BackgroundTags.Random, chosen);
		if (stage == "Factory") Assert.Equal(BackgroundTags.Factory, chosen);
		Assert.True(run.Find("Robot1"));
		Assert.Equal("A", Bot(run, "Robot1").RobotType);
	}

	[Fact]
	public void SaveManagerRoundTripsASlotAndGivesNothingForANeverSavedOne()
	{
		var run = new GameRun("TitleScreen");
		int[][] strengths = SaveBefore(run, 4, "A");
		SaveManager sm = run.Find("GeneralManager").GetComponent<SaveManager>();
		GameObject loaded = sm.LoadRobotInfo(4);
		Assert.Equal(("Robot4", "A"), (loaded.GetComponent<Robot>().RobotName, loaded.GetComponent<Robot>().RobotType));
		Assert.Equal(strengths, Infos(loaded.GetComponent<Robot>()).Select(a => a.Select(i => i.Strength).ToArray()));
		Assert.Equal(new[] { -1, 3, -1 }, loaded.GetComponentInChildren<MaceGenerator>().BoxesInfo.Take(3).Select(i => i.Accesory));
		// A slot that was never saved loads as null.
		Assert.Null(sm.LoadRobotInfo(5));
	}

	[Theory]
	[InlineData(4, 1, 0)]     // 0.4: red in both
	[InlineData(6, 1, 1)]     // 0.6: yellow in both
	[InlineData(6.5f, 1, 1)]  // 0.65: green on the section bars, still yellow on a cube's (below 0.7)
	[InlineData(7, 0, 1)]
	public void StatBarsAddUpAndTakeTheirColourBand(float value, float red, float green)
	{
		GameRun run = Creator();
		SectionStats body = run.Find("GUI/BodyStats").GetComponent<SectionStats>();
		// The bar is set to 1 and then raised by value-1, so the shown total is the value itself.
		body.SetValue(1, 0, 0, 10);
		body.AddValue(value - 1, 0, 0, 10);
		Assert.Equal(value.ToString(), Text(run, "GUI/BodyStats/Strength/Value"));
		Assert.Equal(value / 10f, run.Find("GUI/BodyStats/Strength/BarValue").transform.localScale.x, 4);
		// A section bar turns green from 6.5 and red only at 4 or below. For example, 6.5 gives
		// (0,1,0) here, while a cube shows (1,1,0).
		Assert.Equal((value >= 6.5f ? 0f : 1f, value > 4 ? 1f : 0f, 0f), Rgb(run, "GUI/BodyStats/Strength/BarValue/Value"));
		run.Find("GUI/CubeStats").GetComponent<BoxStats>().Show(Vector3.zero, value, 0, 0);
		run.Do("wait 1");
		Assert.Equal((red, green, 0f), Rgb(run, "GUI/CubeStats/Strength/BarValue/Value"));
	}

	[Fact]
	public void SkipsAreFiveEachLockedForThreeSeconds()
	{
		GameRun run = Start(Creator(), 1, "Create", "A");
		for (int left = 4; left >= 0; left--)
		{
			DraggableBox[] batch = Free();
			// The second click falls within the three-second lock, so each round uses exactly one
			// skip.
			run.Do("click SkipButton", "click SkipButton", "wait 3.5");
			Assert.Equal(left.ToString(), Text(run, "SkipButton/SkipsValue"));
			Assert.Equal(left, Gm(run).RemainingCreatorSkips);
			// A skipped batch is destroyed, and destroyed Unity objects convert to false.
			Assert.All(batch, b => Assert.False(b));
			Assert.Equal(4, Free().Length);
		}
		Assert.Equal(0f, Colour(run, "SkipButton").a);
		DraggableBox[] last = Free();
		// Even with the button forced visible again, a click with no skips left keeps the same
		// batch.
		run.Find("SkipButton").renderer.material.color = Color.white;
		run.Do("click SkipButton", "wait 3.5");
		Assert.Equal(last, Free());
		Assert.Equal("0", Text(run, "SkipButton/SkipsValue"));
	}
}
