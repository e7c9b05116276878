/*
 * Exposes two dialogue objects through a singleton that searches the scene until one is found and
 * then caches it.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour {

	public GameObject welcomeToMars;
	public GameObject howToPlay;

	private static DialogueManager instance;

	public static DialogueManager Instance {
		get {
			if (instance == null){
				instance = FindObjectOfType(typeof(DialogueManager)) as DialogueManager;
			}
			return instance;
		}
	}
}
