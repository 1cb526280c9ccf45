// The host example's prefabs: objects the scripts Instantiate, kept out of the scene.
using UnityEngine;

public static class Prefabs
{
	/// <summary>SaveManager's robot prefab: Robot with BoxBody, BoxMace, BoxFeet and their generators, set
	/// up as player 1's (tag and layer Player1, mace on the right): a continued arcade run loads it as Robot1
	/// as it is, while the creator retags what it saves.</summary>
	public static GameObject Robot()
	{
		GameObject box = Kit.Prefab(FriendlyBox("Box", true));
		var robot = new GameObject("Robot");
		Kit.Add<Robot>(robot, "theSide", MaceSide.Right);
		Kit.Add<BodyGenerator>(Part(robot, "BoxBody"), "boxPrefab", box);
		GameObject mace = Part(robot, "BoxMace");
		Kit.Add<MaceGenerator>(mace, "boxPrefab", box);
		// The mace's hinge box joins its parent's rigidbody (FriendlyBoxPhysics), which the mace
		// generator moves along with the body.
		Kit.Add<Rigidbody>(mace, "isKinematic", true, "useGravity", false);
		Kit.Add<FeetGenerator>(Part(robot, "BoxFeet"), "boxPrefab", box, "cylinderPrefab", Kit.Prefab(Wheel()));
		foreach (Transform t in robot.GetComponentsInChildren<Transform>())
		{
			t.gameObject.tag = "Player1";
			t.gameObject.layer = LayerMask.NameToLayer("Player1");
		}
		return Kit.Prefab(robot);
	}

	/// <summary>GeneralManager's sample box prefab.</summary>
	public static GameObject SampleBox()
	{
		return Kit.Prefab(FriendlyBox("SampleBox", false));
	}

	/// <summary>The box the creator's BoxGenerator sends along the belt for the player to drag.</summary>
	public static GameObject DraggableBox()
	{
		GameObject go = Faced(new GameObject("DraggableBox"), "Cube");
		Kit.Add<BoxCollider>(go);
		Kit.Add<DraggableBoxInfo>(go);
		Kit.Add<DraggableBoxFace>(go);
		Kit.Add<DraggableBox>(go);
		return Kit.Prefab(go);
	}

	/// <summary>The round shape that feet slots and wheel boxes take (its MeshFilter's mesh).</summary>
	public static GameObject Cylinder()
	{
		var go = new GameObject("Cylinder");
		Kit.Add<MeshFilter>(go, "sharedMesh", new Mesh { name = "Cylinder" });
		return Kit.Prefab(go);
	}

	static GameObject Part(GameObject robot, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = robot.transform;
		return go;
	}

	/// <summary>The four face materials (frame, eyes, mouth, accessory) the face scripts paint, and the mesh
	/// where a script swaps it for the cylinder's.</summary>
	static GameObject Faced(GameObject go, string mesh = null)
	{
		if (mesh != null) Kit.Add<MeshFilter>(go, "sharedMesh", new Mesh { name = mesh });
		var r = Kit.Add<MeshRenderer>(go);
		string[] parts = { "Body/marco", "Eyes/ojitos1", "Mouths/boca 1", "Mouths/bocaEmpty" };
		var mats = new Material[4];
		for (int i = 0; i < 4; i++)
			mats[i] = new Material(Shader.Find("Transparent/Diffuse")) { name = go.name + i, mainTexture = Kit.Tex("Boxes/Textures/" + parts[i]) };
		r.sharedMaterials = mats;
		return go;
	}

	/// <summary>A fighting box (stats and joints, a face with the player's glow, a body held on z), or the
	/// creator's sample of one, only shown.</summary>
	static GameObject FriendlyBox(string name, bool body)
	{
		GameObject go = Faced(new GameObject(name), body ? null : "Cube");
		if (body)
		{
			Kit.Add<BoxCollider>(go);
			Kit.Add<Rigidbody>(go);
			Kit.Add<LimitZRigidBody>(go);
		}
		Kit.Add<FriendlyBoxPhysics>(go);
		Kit.Add<FriendlyBoxFace>(go, "boxGlow", body ? Glow() : null);
		return go;
	}

	/// <summary>A wheel: the box's physics on the root, the face painted on its "Cylinder" child.</summary>
	static GameObject Wheel()
	{
		var go = new GameObject("Wheel");
		Kit.Add<BoxCollider>(go);
		Kit.Add<Rigidbody>(go);
		Kit.Add<LimitZRigidBody>(go);
		Kit.Add<FriendlyBoxPhysics>(go);
		Kit.Add<FriendlyBoxCylinderFace>(go);
		Faced(new GameObject("Cylinder")).transform.parent = go.transform;
		return go;
	}

	static GameObject Glow()
	{
		var go = new GameObject("Glow");
		Kit.Add<MeshRenderer>(go).sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = "Glow", mainTexture = Kit.Tex("Boxes/Textures/glow") };
		return Kit.Prefab(go);
	}
}
