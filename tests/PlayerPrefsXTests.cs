/*
 * Round-trips arrays, a Vector3 and a bool through PlayerPrefsX, reading them back from the prefs
 * file. It also checks what an empty write and a missing key give. Each test clears the prefs in
 * the folder GameRun uses, one per process. Parallel test runs are disabled for the assembly
 * because all tests share that folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerPrefsXTests
{
	public PlayerPrefsXTests()
	{
		PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "GameTests", System.Environment.ProcessId.ToString());
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void ArraysAndBoolsSurviveARoundTrip()
	{
		Assert.True(PlayerPrefsX.SetIntArray("Ints", 3, 10, 7));
		Assert.True(PlayerPrefsX.SetFloatArray("Floats", 1.5f, -2f));
		Assert.True(PlayerPrefsX.SetBoolArray("Bools", true, false));
		Assert.True(PlayerPrefsX.SetStringArray("Strings", "a", "b"));
		PlayerPrefsX.SetVector3("Vector", new Vector3(1, 2, 3));
		PlayerPrefsX.SetBool("Flag", true);

		PlayerPrefs.Folder = PlayerPrefs.Folder; // read back from the file
		// Int arrays are stored as one string, joined by "|".
		Assert.Equal("3|10|7", PlayerPrefs.GetString("Ints"));
		Assert.Equal(new[] { 3, 10, 7 }, PlayerPrefsX.GetIntArray("Ints"));
		Assert.Equal(new[] { 1.5f, -2f }, PlayerPrefsX.GetFloatArray("Floats"));
		Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("Bools"));
		Assert.Equal(new[] { "a", "b" }, PlayerPrefsX.GetStringArray("Strings"));
		Assert.Equal(new Vector3(1, 2, 3), PlayerPrefsX.GetVector3("Vector"));
		Assert.True(PlayerPrefsX.GetBool("Flag"));
	}

	[Fact]
	public void EmptyArrayWritesNothingAndMissingKeyGivesTheDefault()
	{
		PlayerPrefsX.SetIntArray("Ints", 4);
		// An empty array returns false and leaves the stored value unchanged.
		Assert.False(PlayerPrefsX.SetIntArray("Ints"));
		Assert.Equal(new[] { 4 }, PlayerPrefsX.GetIntArray("Ints"));
		// A missing key gives the default value repeated the given count times.
		Assert.Equal(new[] { 9, 9 }, PlayerPrefsX.GetIntArray("Missing", 9, 2));
		// An existing key ignores the default.
		Assert.Equal(new[] { 4 }, PlayerPrefsX.GetIntArray("Ints", 9, 2));
		Assert.Empty(PlayerPrefsX.GetBoolArray("Missing"));
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("Missing"));
		Assert.False(PlayerPrefsX.GetBool("Missing"));
	}
}
