// Stand-in for the community script PlayerPrefsX, written from its callers: booleans kept as
// PlayerPrefs ints. Not the script's own code.
using UnityEngine;

public class PlayerPrefsX
{
	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}
}
