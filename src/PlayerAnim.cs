/*
 * Shows one named animation object for the player and hides the rest. The scene's single component
 * is reached through a static Instance that is looked up once and then cached. Stand, Walk, Run
 * and Work each pass a fixed name to ChangeAnimation.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class Anim {
    public string name;
    public GameObject animObj;
}

public class PlayerAnim : MonoBehaviour {

    public Anim[] anims;
    
    private static PlayerAnim instance;
    
	// Use this for initialization
	void Start () {
	
	}
    
    public static PlayerAnim Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PlayerAnim>();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Deactivates every entry first, then activates only the first exact name match, so an unknown
    /// name leaves nothing visible and a duplicate name shows only its earliest entry.
    /// </summary>
    public void ChangeAnimation(string name) {
        ResetAnimations();
        foreach (Anim anim in anims) {
            if (anim.name.Equals(name)) {
                anim.animObj.SetActive(true);
                break;
            }
        }
    }
    
    void ResetAnimations() {
        foreach (Anim anim in anims) {
            anim.animObj.SetActive(false);
        }
    }
    
    public void Stand() {
        ChangeAnimation("idle");
    }
    
    public void Walk() {
        ChangeAnimation("walk");
    }
    
    public void Run() {
        ChangeAnimation("run");
    }
    
    public void Work() {
        ChangeAnimation("work");
    }
}
