/*
 * Keeps named cutscene objects and lets at most one be active. Show and Open hide the current one
 * before activating a match by name, and Close just hides it. A lazily found singleton gives state
 * code access.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene {
	public string name;
	public GameObject cutscene;
}

public class CutsceneManager : MonoBehaviour {

	public Cutscene[] cutscenes;
	private static CutsceneManager instance;
	private Cutscene current;

	public static CutsceneManager Instance {
		get {
			if (instance == null){
				instance = FindObjectOfType(typeof(CutsceneManager)) as CutsceneManager;
			}
			return instance;
		}
	}

	public Cutscene GetCutscene(string name) {
		// Returns null when no entry has exactly that case-sensitive name.
		return System.Array.Find(cutscenes, cs => cs.name.Equals(name));
	}

	public Cutscene Show(string name) {
		if (current != null) {
			current.cutscene.SetActive(false);
			current = null;
		}

		// An unknown name leaves nothing active and returns null.
		Cutscene cs = GetCutscene(name);
		if (cs != null) {
			current = cs;
			current.cutscene.SetActive(true);
		}

		return cs;
	}

	public void Open(string name) {
		if (current != null) {
			current.cutscene.SetActive(false);
			current = null;
		}
		
		Cutscene cs = GetCutscene(name);
		if (cs != null) {
			current = cs;
			current.cutscene.SetActive(true);

			Transform t = current.cutscene.transform.Find("MenuCanvas/Panel/Text");
			if (t != null) {
				// The label's current text is read before Play empties it, so the same text is
				// retyped letter by letter.
				t.GetComponent<AutoTypePro>().Play(t.GetComponent<UnityEngine.UI.Text>().text);
			}
		}
	}

	public void Close() {
		if (current != null) {
			current.cutscene.SetActive(false);
			current = null;
		}
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
	
	}
}
