/*
 * Main menu. The Load methods start an asynchronous scene load, and Update copies its progress
 * into a fill bar. The settings panel fades in and out and shows music and sound toggles stored
 * through PlayerPrefsX. Rate and About open external links.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Menu : MonoBehaviour {

	AsyncOperation async;
	public UnityEngine.UI.Image progress;
	public UnityEngine.UI.Text loadingText;
	public GameObject settings;
	public UnityEngine.UI.Image musicOff;
	public UnityEngine.UI.Image musicOn;
	public UnityEngine.UI.Image soundOff;
	public UnityEngine.UI.Image soundOn;

	// Use this for initialization
	void Start () {
		progress.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(async != null)
		{
			// async stays null until a load starts, so the bar holds at 0 before then.
			progress.fillAmount = async.progress;
		}
	}

	public void LoadStoryMode()
	{
		StartCoroutine(LoadScene("Game"));
	}

	public void LoadFreeMode()
	{
		StartCoroutine(LoadScene("Free"));
	}

	public void LoadRoverMode()
	{
		StartCoroutine(LoadScene("Rover"));
	}
	
	IEnumerator LoadScene(string name)
	{
		yield return new WaitForEndOfFrame();
		async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
		// With activation allowed, the new scene replaces this menu as soon as loading completes.
		async.allowSceneActivation = true;
		loadingText.gameObject.SetActive (true);
		yield return async;
	}

	public void SetMusic(bool on)
	{
		PlayerPrefsX.SetBool (Constants.PREF_MUSIC, on);
		UpdateSettings ();
	}

	public void SetSound(bool on)
	{
		PlayerPrefsX.SetBool (Constants.PREF_SOUND, on);
		UpdateSettings ();
	}

	public void ShowSettings()
	{
		settings.SetActive (true);
		UpdateSettings ();

		settings.GetComponent<CanvasGroup> ().alpha = 0;
		settings.GetComponent<CanvasGroup> ().DOFade (1f, 1f);
	}

	public void HideSettings()
	{
		settings.GetComponent<CanvasGroup> ().alpha = 1f;
		// The panel is deactivated only after the fade-out completes, so it stays visible while
		// fading.
		settings.GetComponent<CanvasGroup> ().DOFade (0f, 1f).OnComplete (() => {
			settings.SetActive (false);
		});
		
	}

	public void UpdateSettings()
	{
		// Both settings default to on when never saved, and exactly one icon of each on/off pair
		// is enabled.
		bool isMusicOn = PlayerPrefsX.GetBool(Constants.PREF_MUSIC, true);
		bool isSoundOn = PlayerPrefsX.GetBool(Constants.PREF_SOUND, true);

		musicOn.enabled = isMusicOn;
		musicOff.enabled = !isMusicOn;
		soundOn.enabled = isSoundOn;
		soundOff.enabled = !isSoundOn;
	}

	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
	}

	public void About()
	{
		SendEmail ();
	}

	void SendEmail() {
		string email = "app@studio.example";
		string subject = MyEscapeURL("Suggestions on VR Mars");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

	string MyEscapeURL (string url)
	{
		// EscapeURL encodes spaces as plus signs, which mail clients do not read as spaces. For
		// example, "a b" becomes "a+b" and then "a%20b".
		return WWW.EscapeURL(url).Replace("+","%20");
	}

}
