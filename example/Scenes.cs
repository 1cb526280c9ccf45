// The host example's scenes, in build order (MusicManager's level numbers rest on it), and the toolkit's
// own example scene outside it.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Intro", IntroScene.Build);
		Host.RegisterScene("TitleScreen", TitleScene.Build);
		Host.RegisterScene("RobotCreator", CreatorScene.Build);
		Host.RegisterScene("Fight", FightScene.Build);
		Host.RegisterScene("Winner", WinnerScene.Build);
		Host.RegisterScene("Outro", OutroScene.Build);
		Host.RegisterExtraScene("Toolkit", ToolkitScene.Build);
	}
}
