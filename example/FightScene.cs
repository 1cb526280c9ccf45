// Scene 3, Fight: the objects GameManager, BackgroundManager, CameraMidPoint, PauseButton and MenuButton
// look up, and the CPU robot made from the robot prefab.
using UnityEngine;

public static class FightScene
{
	public static void Build()
	{
		Kit.Add<GameManager>(Kit.Obj("GameManager"));
		GameObject mid = Kit.Obj("DummyMidPoint");
		Kit.Add<CameraMidPoint>(mid);
		GameObject cam = Kit.MainCamera(0, 1, -15, 8);
		Kit.Add<Camera2D>(cam, "target", mid.transform, "positionVars", new Camera2DPositionVariables { Heightoffset = 1 });

		// The stage: four background layers and the ground the robots stand on (wheels at y -4 to -4.5).
		Kit.Add<BackgroundManager>(Kit.Obj("Background"));
		for (int i = 1; i <= 4; i++) Renderer(Kit.Obj("Background/" + i, 0, 0, 10 * i));
		GameObject ground = Renderer(Kit.Obj("Background/Ground", 0, -5.1f, 0));
		ground.transform.localScale = new Vector3(80, 1, 10);
		Kit.Add<BoxCollider>(ground);
		ground.tag = "GameGround";
		ground.layer = LayerMask.NameToLayer("GameGround");

		// The GUI kept for the Winner scene (positions in screen fractions, z = depth).
		Text("GUI/AD", 0.25f, 0.55f);
		Text("GUI/Arrows", 0.75f, 0.55f);
		Text("GUI/Round", 0.5f, 0.5f);
		Kit.Add<DropShadow>(Text("GUI/Round/DropShadow", 0.004f, -0.004f, -1));
		Text("GUI/Player", 0.5f, 1.6f);
		Text("GUI/Wins", 0.5f, -1.4f);
		for (int p = 1; p <= 2; p++)
			for (int s = 1; s <= 3; s++)
			{
				GameObject star = Kit.Obj("GUI/Stars/P" + p + "/Star" + s, (p == 1 ? -0.4f : 0.4f) + 0.04f * s, 0.9f, 2);
				Kit.Add<Star>(star);
				Kit.Obj(Host.PathOf(star) + "/Fill").transform.localScale = Vector3.zero;
			}

		Text("VSText", 0.5f, 0.55f, 3).guiText.text = "VS";
		Text("MatchText", 0.5f, 0.3f, 3);
		GameObject menu = Text("MenuText", 0.9f, 0.95f, 3);
		menu.tag = "Text";
		Kit.Add<MenuButton>(menu);
		GameObject pause = Text("PauseButton", 0.1f, 0.95f, 3);
		pause.tag = "Text";
		Kit.Add<PauseButton>(pause);
		Kit.Add<GUITexture>(Kit.Obj("Cube1", -0.5f, 0.5f, 5));
		Kit.Add<GUITexture>(Kit.Obj("Cube2", 1.5f, 0.5f, 5));

		// The CPU opponent, an instance of the robot prefab set up as player 2 with its mace on the left.
		GameObject cpu = (GameObject)Object.Instantiate(Prefabs.Robot(), new Vector3(8, 0, 0), Quaternion.identity);
		cpu.name = "RobotCPU";
		Kit.Add<Robot>(cpu, "theSide", MaceSide.Left);
		foreach (Transform t in cpu.GetComponentsInChildren<Transform>())
		{
			t.gameObject.tag = "Player2";
			t.gameObject.layer = LayerMask.NameToLayer("Player2");
		}
	}

	static GameObject Text(string path, float x, float y, float z = 2)
	{
		GameObject go = Kit.Obj(path, x, y, z);
		Kit.Add<GUIText>(go);
		return go;
	}

	static GameObject Renderer(GameObject go)
	{
		Kit.Add<MeshRenderer>(go).sharedMaterial = new Material(Shader.Find("Diffuse")) { name = go.name };
		return go;
	}
}
