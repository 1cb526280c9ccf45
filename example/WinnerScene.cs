// Scene 4, Winner: the boxes, confetti and buttons GameManager's ShowWinner looks up (the GUI, robots
// and GameManager come kept from the Fight).
using UnityEngine;

public static class WinnerScene
{
	public static void Build()
	{
		for (int i = 1; i <= 2; i++)
		{
			Kit.Add<WinnerBox>(Kit.Visual(Kit.Obj("WinnerBox" + i, i == 1 ? -3 : 3, 0, 0)));
			Kit.Add<ParticleEmitter>(Kit.Obj("ConfettiBox" + i, i == 1 ? -3 : 3, 3, 0));
		}
		Kit.MainCamera(0, 0, -10);
		Kit.Obj("Winner", 0, 10, 0);
		// The buttons wait off screen until ShowWinner brings the ones that apply.
		Kit.Add<RematchButton>(Kit.Label("RematchButton", 30, 0, 0));
		Kit.Add<ContinueButton>(Kit.Label("Continue", 30, 0, 0));
		GameObject menu = Kit.Label("Menu", 30, 0, 0);
		Kit.Add<LevelLoader>(menu, "level", "TitleScreen");
		Kit.Add<MatchText>(menu);
		// Marker kept into the next Fight by a rematch.
		Kit.Obj("Rematch");
	}
}
