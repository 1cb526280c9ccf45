// The TitleScreen scene (build index 1): the managers, the title art TitleManager moves, and the menu
// sections (named after TitleManager.TitleSection) with their buttons.
using UnityEngine;
using Section = TitleManager.TitleSection;

public static class TitleScene
{
	public static void Build()
	{
		BuildMusicManager();
		// GeneralManager keeps itself across loads and has no check against a second copy; the
		// scripts that return here from a game destroy it first (MenuButton, the creator's back
		// button), but the Intro and Outro buttons come back with it alive, so the host builds
		// it only when none is kept.
		if (GameObject.Find("GeneralManager") == null)
		{
			GameObject gm = Kit.Obj("GeneralManager");
			Kit.Add<LocaleManager>(gm);
			Kit.Add<SaveManager>(gm, "robotPrefab", Prefabs.Robot());
			Kit.Add<GeneralManager>(gm, "sampleBoxPrefab", Prefabs.SampleBox());
		}
		Kit.Add<TitleManager>(Kit.Obj("TitleManager"));
		// What the player sees: the title art, the raised section and the pictures at its top corners.
		Kit.MainCamera(0, 0, -10, 6);

		Kit.Visual(Kit.Obj("Title", 0, 12, -0.6f), "TitleScreen/title");
		Kit.Visual(Kit.Obj("Robot", 0, -12, 1), "TitleScreen/robot");
		Kit.Visual(Kit.Obj("Cube1", -15, -4.1f, 0), "TitleScreen/cube1");
		Kit.Visual(Kit.Obj("Cube2", 15, -4.1f, 0), "TitleScreen/cube2");
		Kit.Add<LinkButton>(Picture("Link", -7, 5.6f));
		Kit.Add<LevelLoader>(Picture("Intro", 6, 5.6f), "level", "Intro", "takeYourtime", true);
		GameObject outro = Picture("Outro", 7.5f, 5.6f);
		Kit.Add<LevelLoader>(outro, "level", "Outro", "takeYourtime", true);
		Kit.Add<Outro>(outro);
		GameObject welcome = Kit.Label("WelcomeMessage", 0, 3.2f, 0);
		welcome.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
		Kit.Add<WelcomeMessage>(welcome);

		// Sections wait below the screen; TitleManager raises one at a time.
		foreach (Section s in new[] { Section.Main, Section.VS, Section.Difficulty, Section.ArcadeOptions, Section.Options, Section.Instructions, Section.Credits })
			Kit.Obj(s.ToString(), 0, -15, 0);
		Travel(Button<VSModeButton>("Main/VSModeButton", 2), Section.VS);
		Travel(Button<ArcadeModeButton>("Main/ArcadeModeButton", 1), Section.ArcadeOptions);
		Travel(Button<InstructionsButton>("Main/InstructionsButton", 0), Section.Instructions);
		Travel(Button<OptionsButton>("Main/OptionsButton", -1), Section.Options);
		Travel(Button<CreditsButton>("Main/CreditsButton", -2), Section.Credits);

		Button<VSPlayerButton>("VS/VSPlayerButton", 1);
		Travel(Button<VSCPUButton>("VS/VSCPUButton", 0), Section.Difficulty);
		Back(Section.VS, Section.Main);

		Button<EasyButton>("Difficulty/EasyButton", 1);
		Button<NormalButton>("Difficulty/NormalButton", 0);
		Button<HardButton>("Difficulty/HardButton", -1);
		Back(Section.Difficulty, Section.VS);

		Button<NewGameButton>("ArcadeOptions/NewGame", 0);
		Button<ContinueGameButton>("ArcadeOptions/Continue", -1.75f);
		Back(Section.ArcadeOptions, Section.Main);

		Button<LanguageButton>("Options/LanguageButton", 1);
		Button<MusicButton>("Options/MusicButton", 0);
		Button<SoundButton>("Options/SoundButton", -1);
		Back(Section.Options, Section.Main);

		Page<Instructions1>(1, 0, -0.1f);
		Page<Instructions2>(2, 20, -0.45f);
		Page<Instructions3>(3, 40, -0.45f);
		Page<Instructions4>(4, 60, -0.45f);
		Kit.Add<ArrowButton>(Picture("Instructions/BackArrow", -6, -1), "forward", false, "sectionTo", 4);
		Kit.Add<ArrowButton>(Picture("Instructions/ForwardArrow", 6, -1), "forward", true, "sectionTo", 2);
		Back(Section.Instructions, Section.Main);

		Kit.Add<Programming>(Kit.Label("Credits/ProgrammingCredits", -4, 2, 0));
		Kit.Add<ALBETORButton>(Picture("Credits/ALBETOR", -4, 1.3f));
		Kit.Add<TelroTixButton>(Picture("Credits/TelroTix", -4, 0.6f));
		Kit.Add<Art>(Kit.Label("Credits/ArtCredits", 0, 2, 0));
		Kit.Add<GartevioLinkButton>(Picture("Credits/Gartevio", 0, 1.3f));
		Kit.Add<Music>(Kit.Label("Credits/MusicCredits", 4, 2, 0));
		Kit.Add<EvsarioLinkButton>(Picture("Credits/Evsario", 4, 1.3f));
		Kit.Add<BravelioLinkButton>(Picture("Credits/Bravelio", 4, 0.6f));
		Kit.Add<JouleLinkButton>(Picture("Credits/Joule", 4, -0.1f));
		Kit.Add<CheckURL>(Kit.Label("Credits/GoMusicCredits", 0, -1, 0));
		Back(Section.Credits, Section.Main);
	}

	/// <summary>The music player every scene may start with; the first one made keeps itself (MusicManager.Awake).</summary>
	public static GameObject BuildMusicManager()
	{
		GameObject go = Kit.Obj("MusicManager");
		Kit.Add<AudioSource>(go);
		MusicManager mm = Kit.Add<MusicManager>(go);
		foreach (string clip in new[] { "IntroA", "IntroB", "IntroC", "TitleScreen", "RobotCreator", "Junkyard", "Factory", "Field", "City", "LastBattle", "VS", "Win", "OutroA", "OutroB" })
			Host.Set(mm, "clip" + clip, Kit.Clip("Music/" + clip));
		return go;
	}

	/// <summary>A clickable picture with the hover highlight and click sound.</summary>
	static GameObject Picture(string path, float x, float y)
	{
		GameObject go = Kit.Visual(Kit.Obj(path, x, y, 0), "TitleScreen/" + path.Substring(path.LastIndexOf('/') + 1));
		Kit.Add<ButtonMouseOver>(go);
		return go;
	}

	/// <summary>A text button (tagged "Text" so its label follows the language) with its script.</summary>
	static GameObject Button<T>(string path, float y) where T : Component
	{
		GameObject go = Kit.Label(path, 0, y, 0);
		Kit.Add<ButtonMouseOver>(go);
		Kit.Add<T>(go);
		return go;
	}

	static void Travel(GameObject button, Section to) { Kit.Add<TravelButton>(button, "sectionToTravel", to); }

	static void Back(Section from, Section to) { Travel(Button<BackButton>(from + "/BackButton", -3), to); }

	/// <summary>An instruction page: a picture whose texture follows the language.</summary>
	static void Page<T>(int n, float x, float y) where T : Component
	{
		GameObject page = Kit.Visual(Kit.Obj("Instructions/Instruction" + n, x, y, -0.5f));
		page.tag = "Text";
		Kit.Add<T>(page);
	}
}
