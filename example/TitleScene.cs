// Scene 1, TitleScreen. A minimal stand-in made only to reach the robot creator as a player would (the
// title issue builds the real one): the kept managers and the buttons that load the creator.
using UnityEngine;

public static class TitleScene
{
	public static void Build()
	{
		GameObject music = Kit.Obj("MusicManager");
		Kit.Add<AudioSource>(music);
		Kit.Add<MusicManager>(music, "clipTitleScreen", Kit.Clip("Music/TitleScreen"), "clipRobotCreator", Kit.Clip("Music/RobotCreator"));

		GameObject manager = Kit.Obj("GeneralManager");
		Kit.Add<LocaleManager>(manager);
		Kit.Add<SaveManager>(manager, "robotPrefab", Prefabs.Robot());
		Kit.Add<GeneralManager>(manager, "sampleBoxPrefab", Prefabs.SampleBox());

		Kit.Add<VSPlayerButton>(Kit.Label("VS/VSPlayerButton"));
		Kit.Add<EasyButton>(Kit.Label("Difficulty/EasyButton"));
		Kit.Add<NormalButton>(Kit.Label("Difficulty/NormalButton"));
		Kit.Add<HardButton>(Kit.Label("Difficulty/HardButton"));
		Kit.Add<NewGameButton>(Kit.Label("ArcadeOptions/NewGame"));
	}
}
