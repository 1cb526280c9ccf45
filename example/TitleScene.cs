using UnityEngine;

public static class TitleScene
{
	public static void Build()
	{
	}
}
