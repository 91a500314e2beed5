// Replacement for the PlayerPrefsX helper script (a third-party addition to Unity's PlayerPrefs):
// keeps a string array in one PlayerPrefs string. Empty entries survive; a missing key gives an
// empty array.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	const char separator = '\u001f';

	public static bool SetStringArray (string key, string[] stringArray)
	{
		PlayerPrefs.SetString (key, stringArray.Length + ":" + string.Join (separator, stringArray));
		return true;
	}

	public static string[] GetStringArray (string key)
	{
		string stored = PlayerPrefs.GetString (key);
		int colon = stored.IndexOf (':');
		if (colon < 0 || stored.Substring (0, colon) == "0") {
			return new string[0];
		}
		return stored.Substring (colon + 1).Split (separator);
	}
}
