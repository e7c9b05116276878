using UnityEngine;

public class SoundManager : MonoBehaviour {

    public CardboardAudioSource audio;
    
    public CardboardAudioSource bgm;
    public CardboardAudioSource sfx;

	void Start () {
	    // A missing preference counts as on, so music and effects both play unless they were saved
	    // as off.
	    bool bgmPlay = PlayerPrefsX.GetBool(Constants.PREF_MUSIC, true);
        if (bgmPlay) {
            bgm.Play();
        } else {
            bgm.Stop();
        }
        
        bool sfxPlay = PlayerPrefsX.GetBool(Constants.PREF_SOUND, true);
        if (sfxPlay) {
            sfx.Play();
        } else {
            sfx.Stop();
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
