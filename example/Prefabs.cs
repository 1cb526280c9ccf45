// The host example's prefabs: objects the scripts Instantiate, kept out of the scene.
// (Minimal version made on the fight branch to reach the Fight; the creator branch holds the full one.)
using UnityEngine;

public static class Prefabs
{
	/// <summary>SaveManager's robot prefab: Robot with BoxBody, BoxMace, BoxFeet and their generators,
	/// set up as player 1's robot (tag and layer Player1, mace on the right).</summary>
	public static GameObject Robot()
	{
		GameObject box = Box(), cylinder = Cylinder();
		var robot = new GameObject("Robot");
		Kit.Add<Robot>(robot, "theSide", MaceSide.Right);
		Kit.Add<BodyGenerator>(Part(robot, "BoxBody"), "boxPrefab", box);
		GameObject mace = Part(robot, "BoxMace");
		Kit.Add<Rigidbody>(mace, "isKinematic", true, "useGravity", false);
		Kit.Add<MaceGenerator>(mace, "boxPrefab", box);
		Kit.Add<FeetGenerator>(Part(robot, "BoxFeet"), "boxPrefab", box, "cylinderPrefab", cylinder);
		foreach (Transform t in robot.GetComponentsInChildren<Transform>()) { t.gameObject.tag = "Player1"; t.gameObject.layer = LayerMask.NameToLayer("Player1"); }
		return Kit.Prefab(robot);
	}

	/// <summary>GeneralManager's sample box prefab.</summary>
	public static GameObject SampleBox()
	{
		return Kit.Prefab(new GameObject("SampleBox"));
	}

	static GameObject Part(GameObject robot, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = robot.transform;
		return go;
	}

	/// <summary>A renderer with the four materials a box face uses: frame, eyes, mouth, accessory.</summary>
	static void FaceMaterials(GameObject go)
	{
		var r = Kit.Add<MeshRenderer>(go);
		var mats = new Material[4];
		for (int i = 0; i < 4; i++) mats[i] = new Material(Shader.Find("Transparent/Diffuse")) { name = go.name + i };
		mats[0].mainTexture = Kit.Tex("Boxes/Textures/Body/marco");
		r.sharedMaterials = mats;
	}

	static GameObject Box()
	{
		var glow = new GameObject("Glow");
		Kit.Add<MeshRenderer>(glow).sharedMaterial = new Material(Shader.Find("Transparent/Diffuse")) { name = "Glow" };
		Kit.Prefab(glow);
		var box = new GameObject("Box");
		FaceMaterials(box);
		Kit.Add<BoxCollider>(box);
		Kit.Add<Rigidbody>(box);
		Kit.Add<FriendlyBoxPhysics>(box);
		Kit.Add<FriendlyBoxFace>(box, "boxGlow", glow);
		Kit.Add<LimitZRigidBody>(box);
		return Kit.Prefab(box);
	}

	static GameObject Cylinder()
	{
		var wheel = new GameObject("Cylinder");
		Kit.Add<BoxCollider>(wheel);
		Kit.Add<Rigidbody>(wheel);
		Kit.Add<FriendlyBoxPhysics>(wheel);
		Kit.Add<FriendlyBoxCylinderFace>(wheel);
		Kit.Add<LimitZRigidBody>(wheel);
		FaceMaterials(Part(wheel, "Cylinder"));
		return Kit.Prefab(wheel);
	}
}
