/*
 * Drives the title screen through GameRun command scripts ("wait", "click", "load") and checks
 * object positions, fade alphas, PlayerPrefs values, locale texts, and the logged music plays, URL
 * opens and scene loads. It also checks the GeneralManager flags that each menu button leaves
 * behind. The static helpers read objects by hierarchy path and find the live GeneralManager or
 * LocaleManager at call time, so after a scene load they return whichever instance survived. Some
 * tests need saved settings. They write PlayerPrefs after a first GameRun exists, then start the
 * scene again with keepPrefs: true or a "load TitleScreen" command so it reads those values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// Waits 5 seconds before running the given commands, so the opening fades and slides have
	/// finished; the first test shows everything fully opaque by then. It returns the run so more
	/// commands can be chained.
	/// </summary>
	static GameRun Title(params string[] commands) { return new GameRun("TitleScreen").Do("wait 5").Do(commands); }
	static Vector3 At(GameRun run, string path) { return run.Find(path).transform.position; }
	/// <summary>
	/// Rounds to two decimals so the exact tuple comparisons below tolerate drift left by the
	/// slides, for example -14.999 reads as -15.
	/// </summary>
	static float Y(GameRun run, string path) { return (float)System.Math.Round(At(run, path).y, 2); }
	static string Text(GameRun run, string path) { return run.Find(path).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Looks up whatever instance is live when called, which is why tests can call it again after a
	/// scene change and compare with Assert.Same.
	/// </summary>
	static GeneralManager Manager() { return (GeneralManager)Object.FindObjectOfType(typeof(GeneralManager)); }
	static LocaleManager Locale() { return (LocaleManager)Object.FindObjectOfType(typeof(LocaleManager)); }

	static void Near(Vector3 expected, Vector3 actual)
	{
		// The distance covers all three axes at once, so the combined error must stay under 0.01.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void TitleOpensWritesTheFirstRunSettingsAndBringsEverythingIn()
	{
		// One second in, the four fading objects are still fully transparent; four seconds later
		// they are fully opaque.
		var run = new GameRun("TitleScreen").Do("wait 1");
		string[] fading = { "Link", "Intro", "Outro", "WelcomeMessage" };
		Assert.All(fading, b => Assert.Equal(0f, run.Find(b).renderer.material.color.a));
		run.Do("wait 4");
		Assert.All(fading, b => Assert.Equal(1f, run.Find(b).renderer.material.color.a));
		// With no saved preferences, the first run stores English with music and sound both on.
		Assert.Equal(("EN", 1, 1), (PlayerPrefs.GetString("Language"), PlayerPrefs.GetInt("MusicOn"), PlayerPrefs.GetInt("SoundOn")));
		run.Saw("play Music/TitleScreen on MusicManager");
		Near(new Vector3(0, 4.45f, -0.6f), At(run, "Title"));
		Near(new Vector3(0, 0, 1), At(run, "Robot"));
		Near(new Vector3(-6.125f, -4.1f, 0), At(run, "Cube1"));
		Near(new Vector3(6.1f, -4.1f, 0), At(run, "Cube2"));
		Near(new Vector3(0, -0.35f, 0), At(run, "Main"));
		// The Outro button is parked at x 100 until the game has been won; the last test shows it
		// at 7.5 once "WonGame" is set.
		Assert.Equal(100f, At(run, "Outro").x);
		LocaleManager lm = Locale();
		// The greeting is assembled from three locale entries, with the guest name in the middle.
		Assert.Equal(lm.GetText("Welcome1") + lm.GetText("Guest") + lm.GetText("Welcome2"), Text(run, "WelcomeMessage"));
	}

	[Fact]
	public void SavedSettingsAreNotFirstRunSettings()
	{
		// The first run only brings the scene up; the preferences written after it are then read
		// by the second run, which is built with keepPrefs: true.
		new GameRun("TitleScreen");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Language", "ES");
		PlayerPrefs.SetInt("MusicOn", 0);
		var run = new GameRun("TitleScreen", keepPrefs: true).Do("wait 5", "click Options/BackButton");
		// MusicOn was saved as 0, so no music clip is played at all.
		Assert.Empty(run.Seen("play Music/"));
		Assert.Equal("ES", Locale().CurrentLocale);
		Assert.Equal(Locale().GetText("MusicOff"), Text(run, "Options/MusicButton"));
		// Only "Language" marks a first run: SoundOn is still unsaved, so it reads as off and clicks are silent.
		Assert.False(PlayerPrefs.HasKey("SoundOn"));
		Assert.Empty(run.Seen("play one shot"));
	}

	[Fact]
	public void LocaleManagerReadsTheCurrentTable()
	{
		// Built only so that a LocaleManager exists to query.
		new GameRun("TitleScreen");
		LocaleManager lm = Locale();
		Assert.Equal("Welcome, ", lm.GetText("Welcome1"));
		Assert.Equal("White: Hi, Black!\nBlack: Hello, White!", lm.GetText("Story4"));
		// An unknown id returns "Undefined". A locale without a table ("FR" below) also returns
		// it, even for an id that exists.
		Assert.Equal("Undefined", lm.GetText("NoSuchId"));
		lm.CurrentLocale = "ES";
		Assert.StartsWith("¡", lm.GetText("Welcome1"));
		lm.CurrentLocale = "FR";
		Assert.Equal("Undefined", lm.GetText("Welcome1"));
	}

	[Fact]
	public void TravelButtonsSwapSections()
	{
		var run = Title("click Main/VSModeButton", "wait 2");
		// The section being left drops to y -15 and the new one rises to -0.35, the resting height
		// seen for Main at start.
		Assert.Equal((-15f, -0.35f), (Y(run, "Main"), Y(run, "VS")));
		run.Do("click VS/VSCPUButton", "wait 2");
		Assert.Equal((-15f, -0.35f), (Y(run, "VS"), Y(run, "Difficulty")));
		// Backing out reverses the chain, so both VS and Difficulty end parked at -15 and Main
		// comes back up.
		run.Do("click Difficulty/BackButton", "wait 2", "click VS/BackButton", "wait 2");
		Assert.Equal((-15f, -15f, -0.35f), (Y(run, "Difficulty"), Y(run, "VS"), Y(run, "Main")));
	}

	/// <summary>The instruction page in view (x 0), checking it is the only one and both arrows point at its neighbours.</summary>
	static int Shown(GameRun run)
	{
		// A page counts as shown when its x is within 0.01 of 0; Assert.Single then requires
		// exactly one such page.
		int[] shown = Enumerable.Range(1, 4).Where(i => Mathf.Abs(At(run, "Instructions/Instruction" + i).x) < 0.01f).ToArray();
		int page = Assert.Single(shown);
		// The forward arrow targets page % 4 + 1, so page 4 wraps to 1. The back arrow targets
		// (page + 2) % 4 + 1, so page 1 goes to 4 and page 3 goes to 2.
		Assert.Equal(page % 4 + 1, run.Find("Instructions/ForwardArrow").GetComponent<ArrowButton>().SectionTo);
		Assert.Equal((page + 2) % 4 + 1, run.Find("Instructions/BackArrow").GetComponent<ArrowButton>().SectionTo);
		return page;
	}

	[Fact]
	public void InstructionArrowsCycleThroughTheFourPages()
	{
		var run = Title("click Main/InstructionsButton", "wait 2");
		Assert.Equal(1, Shown(run));
		// Assert.Equal enumerates the lazy Select in order, so each click and 1.2 s wait happens
		// before its page is read. Forward clicks give 2, 3, 4, 1 and back clicks give 4, 3, 2, 1.
		Assert.Equal(new[] { 2, 3, 4, 1 }, Enumerable.Range(0, 4).Select(_ => Shown(run.Do("click Instructions/ForwardArrow", "wait 1.2"))));
		Assert.Equal(new[] { 4, 3, 2, 1 }, Enumerable.Range(0, 4).Select(_ => Shown(run.Do("click Instructions/BackArrow", "wait 1.2"))));
		// Leaving on page 4 and coming back shows page 1 alone again.
		run.Do("click Instructions/BackArrow", "wait 1.2", "click Instructions/BackButton", "wait 2", "click Main/InstructionsButton", "wait 2");
		Assert.Equal(1, Shown(run));
	}

	[Fact]
	public void LanguageButtonSwitchesEveryLabelAndIsSaved()
	{
		// One click on the language button switches English to Spanish, both in the saved
		// preference and in LocaleManager.
		var run = new GameRun("TitleScreen").Menu("Options/LanguageButton");
		Assert.Equal(("ES", "ES"), (PlayerPrefs.GetString("Language"), Locale().CurrentLocale));
		Assert.Equal(Locale().GetText("VSMode"), Text(run, "Main/VSModeButton"));
		Assert.NotEqual("VS Mode", Text(run, "Main/VSModeButton"));
		// The instruction textures are swapped too, to the ES variant.
		Assert.Equal("TitleScreen/Textures/Instructions3ES", run.Find("Instructions/Instruction3").renderer.material.mainTexture.name);
		// A second click returns to English, so the button toggles between the two locales.
		run.Do("click Options/LanguageButton");
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Assert.Equal("VS Mode", Text(run, "Main/VSModeButton"));
	}

	[Fact]
	public void MusicAndSoundTogglesFlipTheirLabelsAndSettings()
	{
		// With music off, the MusicManager volume is 0.
		var run = new GameRun("TitleScreen").Menu("Options/MusicButton").Do("wait 3");
		Assert.Equal(("Music: Off", 0), (Text(run, "Options/MusicButton"), PlayerPrefs.GetInt("MusicOn")));
		Assert.Equal(0f, run.Find("MusicManager").audio.volume);
		// The play count is taken before turning music back on, so exactly one new title-track
		// play must follow the click.
		int plays = run.Seen("play Music/TitleScreen").Count;
		run.Do("click Options/MusicButton");
		Assert.Equal(("Music: On", 1), (Text(run, "Options/MusicButton"), PlayerPrefs.GetInt("MusicOn")));
		Assert.Equal(plays + 1, run.Seen("play Music/TitleScreen").Count);

		// With sound on, each click plays the selection effect on the button clicked. After sound
		// is switched off, the back button click plays nothing.
		run.Saw("play one shot Sound/Sfx/selection on Options/MusicButton");
		run.Do("click Options/SoundButton");
		Assert.Equal(("Sound: Off", 0), (Text(run, "Options/SoundButton"), PlayerPrefs.GetInt("SoundOn")));
		run.Do("click Options/BackButton");
		Assert.Empty(run.Seen("play one shot Sound/Sfx/selection on Options/BackButton"));
	}

	[Fact]
	public void CreditLinksOpenTheirPages()
	{
		string[] links = { "ALBETOR", "TelroTix", "Gartevio", "Evsario", "Bravelio", "Joule" };
		// Opens the credits, clicks each of the six names, then the Link object. The seven opened
		// addresses must come in that click order. The text after "open URL " (9 characters) is
		// what gets compared.
		var run = Title(new[] { "click Main/CreditsButton", "wait 2" }.Concat(links.Select(l => "click Credits/" + l)).Append("click Link").ToArray());
		Assert.Equal(new[] { "http://programmer.example/", "http://studio.example/", "http://www.flickr.com/photos/sample-artist/",
			"http://composer.example/", "http://modarchive.org/index.php?request=view_profile&query=10002",
			"http://modarchive.org/index.php?request=view_profile&query=10001", "http://jayisgames.com/cgdc9" },
			run.Seen("open URL ").Select(l => l.Substring(l.IndexOf("open URL ") + 9)));
	}

	[Fact]
	public void VsPlayerSetsATwoPlayerMatchAndLoadsTheCreator()
	{
		var run = Title("click Main/VSModeButton", "wait 2");
		GeneralManager gm = Manager();
		// All four fields are set to non-default values first, so the check below shows that VS
		// Player resets every one of them.
		gm.VersusCPU = gm.ArcadeMode = gm.Continuing = true;
		gm.CpuDifficulty = 2;
		run.Do("click VS/VSPlayerButton", "wait 2");
		run.Saw("scene RobotCreator loaded");
		// The manager that was live before RobotCreator loaded is still the one found afterwards.
		Assert.Same(gm, Manager());
		Assert.Equal((false, false, false, 0), (gm.VersusCPU, gm.ArcadeMode, gm.Continuing, gm.CpuDifficulty));
	}

	[Theory]
	[InlineData("EasyButton", 0, "HardButton")]
	[InlineData("NormalButton", 1, "EasyButton")]
	[InlineData("HardButton", 2, "NormalButton")]
	public void CpuDifficultySetsAVersusCpuMatchAndASecondClickDoesNothing(string button, int difficulty, string other)
	{
		var run = Title("click Main/VSModeButton", "wait 2", "click VS/VSCPUButton", "wait 2");
		// These flags are set first so the match setup can be seen clearing them.
		Manager().ArcadeMode = Manager().Continuing = true;
		// Clicks a second difficulty right after the first. Only one scene load happens, and the
		// difficulty that sticks is the first button's (0, 1 or 2).
		run.Do("click Difficulty/" + button, "click Difficulty/" + other, "wait 2");
		Assert.Single(run.Seen("scene RobotCreator loaded"));
		GeneralManager gm = Manager();
		Assert.Equal((true, false, false, difficulty), (gm.VersusCPU, gm.ArcadeMode, gm.Continuing, gm.CpuDifficulty));
	}

	[Fact]
	public void NewArcadeGameStartsUnbeatenAtLevelZero()
	{
		var run = Title("click Main/ArcadeModeButton", "wait 2");
		// With no saved arcade level, Continue sits at local x 50, out of the menu; compare (0,
		// -1.75) when a level is saved.
		Near(new Vector3(50, 0, 0), run.Find("ArcadeOptions/Continue").transform.localPosition);
		// A non-zero level is set so the reset to 0 by New Game is visible.
		Manager().ArcadeLevel = 2;
		run.Do("click ArcadeOptions/NewGame", "wait 2");
		run.Saw("scene RobotCreator loaded");
		Assert.True(PlayerPrefsX.GetBool("Unbeaten") && PlayerPrefsX.GetBool("UnbeatenFights"));
		GeneralManager gm = Manager();
		Assert.Equal((true, true, 0), (gm.VersusCPU, gm.ArcadeMode, gm.ArcadeLevel));
	}

	[Fact]
	public void ContinueResumesTheSavedArcadeLevelInTheFight()
	{
		var run = new GameRun("TitleScreen");
		// Saving level 2 before the arcade menu opens makes Continue appear. Continue then loads
		// Fight straight away with Continuing set and level 2 kept.
		PlayerPrefs.SetInt("ArcadeLevel", 2);
		run.Do("wait 5", "click Main/ArcadeModeButton", "wait 2");
		Near(new Vector3(0, -1.75f, 0), run.Find("ArcadeOptions/Continue").transform.localPosition);
		run.Do("click ArcadeOptions/Continue", "wait 2");
		run.Saw("scene Fight loaded");
		GeneralManager gm = Manager();
		Assert.Equal((true, true, true, 2), (gm.VersusCPU, gm.ArcadeMode, gm.Continuing, gm.ArcadeLevel));
	}

	[Fact]
	public void IntroButtonLoadsTheIntroAfterTheFadeAndTheTitleKeepsOneManager()
	{
		var run = Title("click Intro", "wait 1");
		// One second after the click the Intro scene is not loaded yet; it loads within the second
		// second, after the fade.
		Assert.Empty(run.Seen("scene Intro"));
		run.Do("wait 1");
		run.Saw("scene Intro loaded");
		run.Do("click Skip", "wait 2", "wait 1");
		// TitleScreen has loaded twice, at start and after Skip, yet only one GeneralManager and
		// one MusicManager exist, so the second load leaves no duplicates.
		Assert.Equal(2, run.Seen("scene TitleScreen loaded").Count);
		Assert.Single(Object.FindObjectsOfType(typeof(GeneralManager)));
		Assert.Single(Object.FindObjectsOfType(typeof(MusicManager)));
	}

	[Fact]
	public void OutroButtonShowsOnceTheGameIsWonAndLoadsTheOutro()
	{
		var run = new GameRun("TitleScreen");
		PlayerPrefsX.SetBool("WonGame", true);
		// "WonGame" is saved first and the scene is reloaded, so the Outro button comes in to x
		// 7.5 instead of 100.
		run.Do("load TitleScreen", "wait 5");
		Assert.Equal(7.5f, At(run, "Outro").x);
		run.Do("click Outro", "wait 1");
		Assert.Empty(run.Seen("scene Outro"));
		run.Do("wait 1");
		run.Saw("scene Outro loaded");
	}
}
