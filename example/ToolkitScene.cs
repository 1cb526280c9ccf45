using UnityEngine;

public static class ToolkitScene
{
	public static void Build()
	{
	}
}
