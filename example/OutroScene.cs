using UnityEngine;

public static class OutroScene
{
	public static void Build()
	{
	}
}
