/*
 * Shared constants, including the PlayerPrefsX keys for the music and sound settings.
 */
using UnityEngine;

public class Constants {
	public const string ADMOB_INTERSTITIAL_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public const string PREF_MUSIC = "music";
	public const string PREF_SOUND = "sound";
}
