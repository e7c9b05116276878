using UnityEngine;

public class CardboardBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Requires a Cardboard component on this object; the back button always returns to the
		// Menu scene.
		GetComponent<Cardboard>().OnBackButton += () => {
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Menu");
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
