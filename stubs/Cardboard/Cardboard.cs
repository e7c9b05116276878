// Stand-in for the Cardboard SDK (a headset, not rebuilt): the back button, the gaze pointer's
// interface, the gaze input module and a spatial audio source that prints what it plays.
// GazeInputModule.gazeObject is the stand-in's own: the host sets what the headset's gaze rests on.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public delegate void BackButtonEvent();
	public event BackButtonEvent OnBackButton;

	/// <summary>The back button is the input button "Cancel".</summary>
	void Update()
	{
		if (Input.GetButton("Cancel") && OnBackButton != null) OnBackButton();
	}
}

public class CardboardAudioSource : MonoBehaviour
{
	public AudioClip clip;
	public bool isPlaying { get; private set; }

	public void Play()
	{
		isPlaying = true;
		if (clip != null) Debug.Log(name + " plays " + clip.name);
	}

	public void Stop() { isPlaying = false; }
}

public interface ICardboardPointer
{
	void OnGazeEnabled();
	void OnGazeDisabled();
	void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
	void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);
	void OnGazeExit(Camera camera, GameObject targetObject);
	void OnGazeTriggerStart(Camera camera);
	void OnGazeTriggerEnd(Camera camera);
}

public class GazeInputModule : MonoBehaviour
{
	public static ICardboardPointer cardboardPointer;
	public static GameObject gazeObject;
	GameObject last;

	/// <summary>Tells the pointer where the gaze starts, stays and leaves; a destroyed object is no object.</summary>
	void Update()
	{
		GameObject current = gazeObject != null ? gazeObject : null;
		if (cardboardPointer == null) return;
		if (!ReferenceEquals(current, last))
		{
			if (!ReferenceEquals(last, null)) cardboardPointer.OnGazeExit(null, last);
			if (current != null) cardboardPointer.OnGazeStart(null, current, current.transform.position);
			last = current;
		}
		else if (current != null) cardboardPointer.OnGazeStay(null, current, current.transform.position);
	}
}
