// The host example's prefabs: objects the scripts Instantiate, kept out of the scene.
using UnityEngine;

public static class Prefabs
{
	/// <summary>SaveManager's robot prefab: Robot with BoxBody, BoxMace, BoxFeet and their generators.</summary>
	public static GameObject Robot()
	{
		return Kit.Prefab(new GameObject("Robot"));
	}

	/// <summary>GeneralManager's sample box prefab.</summary>
	public static GameObject SampleBox()
	{
		return Kit.Prefab(new GameObject("SampleBox"));
	}
}
