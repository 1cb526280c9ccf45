// Scene 2, RobotCreator: only the objects GeneralManager (kept from the title) and the creator's scripts
// look up, with the fields the scene sets. Panels the manager parks or fades itself are left where it puts them.
using UnityEngine;

public static class CreatorScene
{
	// Where the robot's slots are drawn, and the section layouts the generators build (BoxesInfo index = slot).
	static readonly Vector3 RobotAt = new Vector3(-3, 0, 0);
	/// <summary>
	/// Each layout is a flat list of (x, y) pairs, and pair i is slot i, so slot i sits at
	/// (layout[2i], layout[2i+1]) relative to the robot root. BodyA has 10 pairs; MaceA slot 3, for
	/// example, sits at (3, 2).
	/// </summary>
	static readonly float[] BodyA = { 0, 0, -1, -1, 0, -1, 1, -1, -1, 0, 1, 0, -1, 1, 0, 1, 1, 1, 0, 2 };
	static readonly float[] MaceA = { 4, -1, 4, 0, 4, 1, 3, 2, 4, 2, 5, 2, 3, 3, 4, 3, 5, 3 };
	static readonly float[] FeetA = { -1, -2, -1, -3, -1, -4, 1, -2, 1, -3, 1, -4 };
	static readonly float[] BodyB = { 0, 0, 3, 1, 2, 1, 1, 1, -2, 0, -1, 0, -1, 1, 0, 1, 1, 0, -2, 1 };
	static readonly float[] MaceB = { 5, -0.5f, 4, 0.5f, 5, 0.5f, 6, 0.5f, 4, 1.5f, 5, 1.5f, 6, 1.5f };
	static readonly float[] FeetB = { -2, -2, 1, -2, -2, -1, -1, -1, 0, -1, 1, -1 };

	/// <summary>
	/// The order matters: Kit.Obj builds missing parents on demand, and
	/// GameObject.Find("RobotOptions") below needs that panel to exist first. Creation order also
	/// sets the #N index the command runner uses.
	/// </summary>
	public static void Build()
	{
		Kit.MainCamera(0, 0, -10);

		// Instantiate names the copy with a "(Clone)" suffix, so it is renamed to the plain name
		// that lookups use.
		var robot = (GameObject)Object.Instantiate(Prefabs.Robot());
		robot.name = "Robot";

		Kit.Add<SelectCharacterTitle>(Kit.Label("RobotFace/Title", 0, 2));
		// The five face buttons are spaced 1.4 apart around x 0, at (i - 3) * 1.4: i = 1 gives
		// -2.8, i = 3 gives 0 and i = 5 gives 2.8. Each gets its number in the "face" field.
		for (int i = 1; i <= 5; i++)
			Kit.Add<FaceButton>(Button("RobotFace/Face" + i, (i - 3) * 1.4f, 0, "Boxes/Textures/Friends/" + i), "face", i);

		Kit.Add<CreateRobotButton>(Button("RobotOptions/Create", -3, 0.5f, "RobotCreator/Textures/RobotOptions/createRobotEN"));
		Kit.Add<AutoRobotButton>(Button("RobotOptions/Auto", 0, 0.5f, "RobotCreator/Textures/RobotOptions/autoRobotEN"));
		Kit.Add<LoadRobotButton>(Button("RobotOptions/Load", 3, 0.5f, "RobotCreator/Textures/RobotOptions/loadRobotEN"));
		Kit.Add<CreateRobotDescription>(Kit.Label("RobotOptions/CreateDescription", -3, -1));
		Kit.Add<AutoRobotDescription>(Kit.Label("RobotOptions/AutoDescription", 0, -1));
		// This runs after the options' children exist, so moving the parent to x 20 carries all of
		// them along, keeping their local offsets.
		GameObject.Find("RobotOptions").transform.position = new Vector3(20, 0, 0);
		Kit.Add<TypeButton>(Button("RobotType/A", -2, 0, "RobotCreator/Textures/RobotType/typeA"), "type", "A");
		Kit.Add<TypeButton>(Button("RobotType/B", 2, 0, "RobotCreator/Textures/RobotType/typeB"), "type", "B");

		// The three section panels stack at x 4.5 on y 3, 1 and -1. The cube panel uses BoxStats
		// at the origin instead.
		Stats<SectionStats>("GUI/BodyStats", 4.5f, 3);
		Kit.Add<BodyTitle>(Kit.Label("GUI/BodyStats/Title"));
		Stats<SectionStats>("GUI/MaceStats", 4.5f, 1);
		Kit.Add<MaceTitle>(Kit.Label("GUI/MaceStats/Title"));
		Stats<SectionStats>("GUI/FeetStats", 4.5f, -1);
		Kit.Add<LegsTitle>(Kit.Label("GUI/FeetStats/Title"));
		Stats<BoxStats>("GUI/CubeStats", 0, 0);

		GameObject skip = Kit.Label("SkipButton", 20, 0);
		Kit.Add<SkipButton>(skip);
		Kit.Add<ButtonMouseOver>(skip);
		Plain("SkipButton/SkipsValue", 2, 0).AddComponent<TextMesh>();
		Kit.Add<SkipValue>(Kit.Label("SkipButton/SkipsLabel", 3, 0));

		// Each question is a Label carrying its question script. Its Yes/No buttons have no
		// texture, so Button falls back to a TextMesh label for them.
		Question<SaveRobotQuestion>("SaveRobotQuestion");
		Kit.Add<SaveRobotYes>(Button("SaveRobotQuestion/Yes", -1, -1));
		Kit.Add<SaveRobotNo>(Button("SaveRobotQuestion/No", 1, -1));
		Question<OverwriteRobotQuestion>("OverwriteRobotQuestion");
		Kit.Add<OverwriteRobotYes>(Button("OverwriteRobotQuestion/Yes", -1, -1));
		Kit.Add<OverwriteRobotNo>(Button("OverwriteRobotQuestion/No", 1, -1));
		Question<LoadRobotQuestion>("LoadRobotQuestion");
		Kit.Add<LoadRobotYes>(Button("LoadRobotQuestion/Yes", -1, -1));
		Kit.Add<LoadRobotNo>(Button("LoadRobotQuestion/No", 1, -1));
		// Only this question is moved, to x 50, and it has a third button, so its three buttons
		// sit at x -2, 0 and 2.
		Question<AutoRobotQuestion>("AutoRobotQuestion").transform.position = new Vector3(50, 0, 0);
		Kit.Add<UseRobotYes>(Button("AutoRobotQuestion/Yes", -2, -1));
		Kit.Add<UseRobotNo>(Button("AutoRobotQuestion/No", 0, -1));
		Kit.Add<UseRobotNew>(Button("AutoRobotQuestion/New", 2, -1));

		// This lays out a 2 by 3 grid: (i - 1) % 3 * 3 - 3 gives x -3, 0, 3 for slots 1-3 and
		// again for 4-6, and y is 1 for the first row and -1 for the second.
		for (int i = 1; i <= 6; i++)
			Kit.Add<SlotButton>(Button("SaveLoadSlots/Slot" + i, (i - 1) % 3 * 3 - 3, i <= 3 ? 1 : -1, "RobotCreator/Textures/Slots/Unsaved/unsavedSlot" + i + "EN"), "slotNumber", i);

		Kit.Add<StageSelect>(Text(Plain("StageSelect", 20, 0)));
		// There is one selector per integer value from 0 to BackgroundTags.Random inclusive, named
		// after the enum value and placed at x = i * 2.5 - 5 (i = 0 gives -5, i = 4 gives 5).
		for (int i = 0; i <= (int)BackgroundTags.Random; i++)
			Kit.Add<StageSelector>(Button("StageSelect/" + (BackgroundTags)i, i * 2.5f - 5, -1, "RobotCreator/Textures/StageSelect/" + (BackgroundTags)i + "EN"), "stage", (BackgroundTags)i);

		GameObject back = Kit.Label("BackButton", -5.5f, 4.2f);
		Kit.Add<CreatorBackButton>(back);
		Kit.Add<ButtonMouseOver>(back);
		Plain("Player", 0, 4.6f).AddComponent<TextMesh>();
		foreach (string t in new[] { "A", "B", "C" }) Plain("PlanosAzules/Lineas" + t, 0, 0, "RobotCreator/Textures/Lineas" + t);

		// A single cylinder prefab is shared by both slot sets.
		GameObject cylinder = Prefabs.Cylinder();
		// The wheel arrays list the feet slot indices that are round: Box2 and Box5 for type A,
		// Box0 and Box1 for type B.
		Slots("FlashingObjectsA", BodyA, MaceA, FeetA, new[] { 2, 5 }, cylinder);
		Slots("FlashingObjectsB", BodyB, MaceB, FeetB, new[] { 0, 1 }, cylinder);

		Kit.Add<BoxGenerator>(Kit.Obj("BoxGenerator", -21, -4.3f), "box", Prefabs.DraggableBox());
		// Only moved and turned (by tag) as each batch slides in.
		Kit.Obj("Floor", 0, -5).tag = "Floor";
		Kit.Obj("Gear1", -6, -5).tag = "Gear";
		Kit.Obj("Gear2", 6, -5).tag = "Gear";
	}

	/// <summary>A clickable, tagged "Text" (the creator's buttons all answer ChangeLanguage) with the hover script.</summary>
	static GameObject Button(string path, float x, float y, string texture = null)
	{
		// With no texture, the button is a Label (collider, "Text" tag and a TextMesh). With a
		// texture, it is a textured Visual tagged "Text" with no TextMesh. Either way it has the
		// box collider that mouse events need.
		GameObject go = texture == null ? Kit.Label(path, x, y) : Text(Kit.Visual(Kit.Obj(path, x, y), texture));
		Kit.Add<ButtonMouseOver>(go);
		return go;
	}

	static GameObject Text(GameObject go) { go.tag = "Text"; return go; }

	/// <summary>Something only drawn: a renderer with its own material, no collider.</summary>
	static GameObject Plain(string path, float x, float y, string texture = null)
	{
		GameObject go = Kit.Obj(path, x, y);
		// Each object gets its own new material rather than a shared one, so a script recolouring
		// one slot, as Slots does, leaves every other object unchanged.
		Kit.Add<MeshRenderer>(go).sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = go.name, mainTexture = texture == null ? null : Kit.Tex(texture) };
		return go;
	}

	static GameObject Question<T>(string path) where T : Component
	{
		GameObject go = Kit.Label(path);
		Kit.Add<T>(go);
		return go;
	}

	/// <summary>A stats panel: Strength/Speed/Constitution labels, each with its Value
	/// number and its BarValue (x scale = share) holding the coloured Value bar.</summary>
	static void Stats<T>(string path, float x, float y) where T : Component
	{
		// The panel's script T sits on the root. Each row below is offset by -0.4 * (i + 1), which
		// gives y -0.4, -0.8 and -1.2.
		Kit.Add<T>(Kit.Obj(path, x, y));
		string[] names = { "Strength", "Speed", "Constitution" };
		for (int i = 0; i < 3; i++)
		{
			GameObject stat = Kit.Label(path + "/" + names[i], 0, -0.4f * (i + 1));
			if (i == 0) Kit.Add<StrengthStat>(stat); else if (i == 1) Kit.Add<SpeedStat>(stat); else Kit.Add<ConstitutionStat>(stat);
			Plain(path + "/" + names[i] + "/Value", 1.2f, 0).AddComponent<TextMesh>();
			// BarValue is an empty parent, so scaling its x stretches the coloured Value bar
			// inside it from x 1.6.
			Kit.Obj(path + "/" + names[i] + "/BarValue", 1.6f, 0);
			Plain(path + "/" + names[i] + "/BarValue/Value", 0, 0);
		}
	}

	/// <summary>The slots of one robot type (inactive until the manager wakes them), one FlashingBox per
	/// BoxesInfo entry; body slot 0 is the face core and gets none.</summary>
	static void Slots(string root, float[] body, float[] mace, float[] feet, int[] wheels, GameObject cylinder)
	{
		// Both robot types share the same root position.
		Kit.Obj(root, RobotAt.x, RobotAt.y, RobotAt.z);
		var sections = new[] { FlashingBox.RobotSection.Body, FlashingBox.RobotSection.Mace, FlashingBox.RobotSection.Feet };
		float[][] layouts = { body, mace, feet };
		for (int s = 0; s < 3; s++)
		{
			GameObject part = Kit.Obj(root + "/" + sections[s]);
			// The body loop starts at 1 so slot 0, the face core, gets no box. The count is length
			// / 2: BodyA's 10 pairs make Box1 to Box9, and FeetA's 6 make Box0 to Box5.
			for (int i = s == 0 ? 1 : 0; i < layouts[s].Length / 2; i++)
			{
				GameObject slot = Plain(root + "/" + sections[s] + "/Box" + i, layouts[s][2 * i], layouts[s][2 * i + 1]);
				slot.tag = "FlashingBox";
				// Slots start red at zero alpha.
				slot.renderer.sharedMaterial.color = new Color(1, 0, 0, 0);
				Kit.Add<MeshFilter>(slot, "sharedMesh", new Mesh { name = "Cube" });
				// Only feet slots (s == 2) listed in the wheel array are marked round.
				bool round = s == 2 && System.Array.IndexOf(wheels, i) >= 0;
				Kit.Add<FlashingBox>(slot, "section", sections[s], "sectionPosition", i, "isRound", round, "cylinder", cylinder);
			}
			// Each section is switched off after its slots are built. The root itself stays
			// active.
			part.active = false;
		}
	}
}
