using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Footstep : MonoBehaviour {

	public AudioClip[] footsteps;
	AudioSource audio;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering the trigger plays a step, with no filter on what it is.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		PlayFootstep ();
	}

	void PlayFootstep() {
		// Check sound pref
		bool isSoundOn = PlayerPrefsX.GetBool(Constants.PREF_SOUND, true);
		// The pref is read on every step, so a change applies at once; footsteps must not be
		// empty.
		if (isSoundOn) audio.PlayOneShot (footsteps [Random.Range (0, footsteps.Length)], 0.5f);
	}
}
