// Stand-in for PlayerPrefsX (outside code): keeps a string array in PlayerPrefs, items split by "|".
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray(string key, string[] value) => PlayerPrefs.SetString(key, string.Join("|", value));
}
