using UnityEngine;
using System.Collections;

/// <summary>
/// RequireComponent guarantees that the GetComponent&lt;AudioSource&gt;() calls below always find a
/// source.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AutoTypePro : MonoBehaviour {
	
	public UnityEngine.UI.Text text;
	public AudioClip sound;
	public GameObject finishShow;
	string message;
	public float letterPauseTime = 0.2f;
	
	// Event which will be fired at the end of auto type.
	public event OnFinishedEventHandler OnFinished;
	
	void Start()
	{
		// Check sound pref
		bool isSoundOn = PlayerPrefsX.GetBool(Constants.PREF_SOUND, true);
		if (!isSoundOn) GetComponent<AudioSource>().mute = true;
	}
	
	void OnEnable(){
	}
	
	void OnDisable(){
		// Disabling the object stops typing partway through, so OnFinished and finishShow are
		// skipped.
		StopAllCoroutines();
	}

	public void Play(string msg)
	{
		message = msg;
		text.text = string.Empty;
		StartCoroutine(TypeText());
	}
	
	IEnumerator TypeText()
	{
		// for each letter in currentLine
		foreach(char letter in message.ToCharArray())
		{
			// append to text
			text.text += letter;
			
			if(sound != null)
				GetComponent<AudioSource>().PlayOneShot(sound, 1.0f);
			
			// Each letter waits one frame plus letterPauseTime, so 10 letters at 0.2 take at least
			// 2 seconds.
			yield return 0;
			yield return new WaitForSeconds(letterPauseTime);
		}
		
		if (OnFinished != null) OnFinished();
		// Cuts off any letter sound still ringing once the whole message is shown.
		GetComponent<AudioSource>().Stop();

		if(finishShow != null)
		{
			finishShow.SetActive(true);
		}
	}

	// OnFinished event handler.
	public delegate void OnFinishedEventHandler();

}
