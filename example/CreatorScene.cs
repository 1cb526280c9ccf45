using UnityEngine;

public static class CreatorScene
{
	public static void Build()
	{
	}
}
