// Minimal title made on the fight branch to reach the Fight (the title branch holds the full scene):
// the managers kept across scenes and the arcade Continue button.
using UnityEngine;

public static class TitleScene
{
	public static void Build()
	{
		GameObject music = Kit.Obj("MusicManager");
		Kit.Add<AudioSource>(music);
		Kit.Add<MusicManager>(music,
			"clipTitleScreen", Kit.Clip("Sound/Music/TitleScreen"), "clipRobotCreator", Kit.Clip("Sound/Music/RobotCreator"),
			"clipJunkyard", Kit.Clip("Sound/Music/Junkyard"), "clipFactory", Kit.Clip("Sound/Music/Factory"),
			"clipField", Kit.Clip("Sound/Music/Field"), "clipCity", Kit.Clip("Sound/Music/City"),
			"clipLastBattle", Kit.Clip("Sound/Music/LastBattle"), "clipVS", Kit.Clip("Sound/Music/VS"),
			"clipWin", Kit.Clip("Sound/Music/Win"), "clipIntroB", Kit.Clip("Sound/Music/IntroB"));
		GameObject general = Kit.Obj("GeneralManager");
		Kit.Add<LocaleManager>(general);
		Kit.Add<SaveManager>(general, "robotPrefab", Prefabs.Robot());
		Kit.Add<GeneralManager>(general, "sampleBoxPrefab", Prefabs.SampleBox());
		Kit.Add<ContinueGameButton>(Kit.Label("ArcadeOptions/Continue"));
	}
}
