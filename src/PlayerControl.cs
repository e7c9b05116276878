/*
 * Routes player commands so that movement, animation and the first-person menu change together.
 * Walk, Run and Stand each set the movement mode on GazeFPSControl, switch the matching animation
 * on PlayerAnim, then refresh the menu buttons last. The other methods show or hide the menu and
 * body objects, or turn the character controller, movement script and motor off or on as a group.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    GazeFPSMenu fpsmenu;
    
    Body body;
    
    private static PlayerControl instance;

    // Use this for initialization
    void Awake () {
        // The menu must sit on a direct child named FirstPersonMenu, while Body may be on any
        // descendant; the show, hide and button calls use these references.
        fpsmenu = transform.Find("FirstPersonMenu").GetComponent<GazeFPSMenu>();
        
        body = GetComponentInChildren<Body>();
    }

    /// <summary>
    /// Looked up in the scene on first access and cached afterwards.
    /// </summary>
    public static PlayerControl Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PlayerControl>();
            }
            return instance;
        }
    }
    
    public void Walk() {
        GazeFPSControl.Instance.Walk();
        PlayerAnim.Instance.Walk();
        fpsmenu.UpdateButtons();
    }
        
    public void Run() {
        GazeFPSControl.Instance.Run();
        PlayerAnim.Instance.Run();
        fpsmenu.UpdateButtons();
    }
    
    public void Stand() {
        GazeFPSControl.Instance.Stand();
        PlayerAnim.Instance.Stand();
        fpsmenu.UpdateButtons();
    }
    
    public void Work() {
    }
    
    public void ShowMenu() {
        fpsmenu.gameObject.SetActive(true);
    }
    
    public void HideMenu() {
        fpsmenu.gameObject.SetActive(false);
    }
    
    public void ShowBody() {
        body.gameObject.SetActive(true);
    }
    
    public void HideBody() {
        body.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// All three components are switched together; EnableControl turns the same three back on.
    /// </summary>
    public void DisableControl() {
        GetComponent<CharacterController>().enabled = false;
        GetComponent<GazeFPSControl>().enabled = false;
        GetComponent<CharacterMotor>().enabled = false;
    }
    
    public void EnableControl() {
        GetComponent<CharacterController>().enabled = true;
        GetComponent<GazeFPSControl>().enabled = true;
        GetComponent<CharacterMotor>().enabled = true;
    }
}
