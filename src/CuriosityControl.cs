/*
 * Freezes or resumes the optic and antenna animations by disabling or enabling their Animator
 * components.
 */
using UnityEngine;

public class CuriosityControl : MonoBehaviour {

	public GameObject optic;
	public GameObject antenne;

	public void Broken() {
		optic.GetComponent<Animator>().enabled = false;
		antenne.GetComponent<Animator>().enabled = false;
	}

	public void Fixed() {
		optic.GetComponent<Animator>().enabled = true;
		antenne.GetComponent<Animator>().enabled = true;
	}
	
}
