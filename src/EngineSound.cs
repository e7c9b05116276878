/*
 * Plays the engine start clip once, then after four seconds switches the same AudioSource to loop
 * the engine clip at 0.2 volume. The sound preference mutes the source from the start.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class EngineSound : MonoBehaviour {

	public AudioClip engineStart;
	public AudioClip engineLoop;
	AudioSource audio;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();

		// Check sound pref
		bool isSoundOn = PlayerPrefsX.GetBool(Constants.PREF_SOUND, true);
		if (!isSoundOn) audio.mute = true;

		audio.PlayOneShot (engineStart);

		StartCoroutine (PlayEngine ());
	}

	IEnumerator PlayEngine()
	{
		yield return new WaitForSeconds (4.0f);
		audio.clip = engineLoop;
		audio.loop = true;
		audio.volume = 0.2f;
		audio.Play ();
	}

	public void StopPlay()
	{
		audio.Stop ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
