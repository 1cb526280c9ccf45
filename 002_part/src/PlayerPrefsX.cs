/*
 * Stores Vector3s, arrays of bools, ints, floats and strings, and single bools in PlayerPrefs.
 * Each array is joined into one string with a separator and split back on read: '|' for numbers
 * and bools, newline by default for strings. Single bools are kept as the ints 1 and 0. If the key
 * is missing, getters return an empty array, or a filled default array when defaults are given.
 * Array setters return false and write nothing for an empty array.
 */
using UnityEngine;
using System.Text;
using System;

/// <summary>
/// Stands for "PlayerPrefs eXtended".  Added A bunch of new methods to keep from needing to wrap arrays of primitives in classes.
/// </summary>
public static class PlayerPrefsX {
	/// <summary>
	/// Saved as a three-element float array, e.g. (1, 2.5, 0) becomes "1|2.5|0".
	/// </summary>
	public static bool SetVector3(string key, Vector3 vector) {
		return SetFloatArray (key, new float[] {vector.x, vector.y, vector.z});
	}
	
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		// A missing key gives an empty array, so the vector falls back to zero. If more than three
		// values are stored, only the first three are used.
		if (floatArray.Length < 3) {
			return Vector3.zero;
		}
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		// Return if none to save.
		if (boolArray.Length == 0) {
			return false;
		}
		
		// Save as string.
		StringBuilder stringBuilder = new StringBuilder();
		// Every element except the last gets a trailing '|', then the last is appended alone, so
		// {true, false} becomes "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++) {
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception e) {
			throw e;
		}
		return true;
	}	
	
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			// Convert.ToBoolean reads back the "True"/"False" text that bool.ToString wrote.
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray = new bool[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}
			return boolArray;
		}
		return new bool[0];
	}

	/// <summary>
	/// Builds defaultSize copies of defaultValue only when the key is missing; a stored array of
	/// any length is returned as is.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetBoolArray(key);
		}
		bool[] boolArray = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			boolArray[i] = defaultValue;
		}
		return boolArray;
	}
	
	public static bool SetIntArray(string key, params int[] intArray) {
		// Return if none to save.
		if (intArray.Length == 0) {
			return false;
		}
		
		// Save as string.
		StringBuilder stringBuilder = new StringBuilder();
		// Same layout as the bool array: {3, 7, 9} becomes "3|7|9".
		for (int i = 0; i < intArray.Length - 1; i++) {
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[intArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception e) {
			throw e;
		}
		return true;
	}	
	
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray = new int[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}
			return intArray;
		}
		return new int[0];
	}
	
	/// <summary>
	/// Default array is used only for a missing key, e.g. (0, 4) gives {0, 0, 0, 0}.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		}
		int[] intArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			intArray[i] = defaultValue;
		}
		return intArray;
	}
	
	public static bool SetFloatArray(string key, params float[] floatArray) {
		// Return if none to save.
		if (floatArray.Length == 0) {
			return false;
		}
		
		// Save as string.
		StringBuilder stringBuilder = new StringBuilder();
		// Floats are written with the builder's default formatting and parsed back with
		// Convert.ToSingle.
		for (int i = 0; i < floatArray.Length - 1; i++) {
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception e) {
			throw e;
		}
		return true;
	}	
	
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray = new float[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}
			return floatArray;
		}
		return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
		return GetFloatArray(key);
		}
		float[] floatArray = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			floatArray[i] = defaultValue;
		}
		return floatArray;
	}
	
	/// <summary>
	/// Elements are joined with the chosen separator, so an element that itself contains the
	/// separator comes back as several elements.
	/// </summary>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		// Return if none to save.
		if (stringArray.Length == 0) {
			return false;
		}
		
		// Save as string.
		try {
			PlayerPrefs.SetString(key, String.Join(separator.ToString(), stringArray));
		}
		catch (Exception e) {
			throw e;
		}
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		// Uses a newline as the separator.
		if (!SetStringArray (key, "\n"[0], stringArray)) {
			return false;
		}
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		return new string[0];
	}
	
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		}
		return new string[0];
	}
	
	/// <summary>
	/// Unlike the numeric getters, a stored value is split without parsing, so any text is
	/// accepted.
	/// </summary>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		string[] stringArray = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			stringArray[i] = defaultValue;
		}
		return stringArray;
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}

	public static void SetBool(string name, bool value)
	{
		// Kept as the int 1 for true and 0 for false.
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}
	
	public static bool GetBool(string name)
	{
		// Any stored value other than 1 reads as false. A missing key also reads as false, since
		// GetInt then returns 0.
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}			

	public static bool GetBool(string name, bool defaultValue)
	{
		// HasKey separates a missing key, which gets defaultValue, from a stored false.
		if (PlayerPrefs.HasKey(name))
			return GetBool(name);
		return defaultValue;
	}			
}// END CLASS
