using UnityEngine;

public static class WinnerScene
{
	public static void Build()
	{
	}
}
