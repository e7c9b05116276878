/*
 * A gaze menu whose button handlers send stand, walk, run and jump commands to the GazeFPSControl
 * and PlayerControl singletons, then recolour the buttons so the one matching GazeFPSControl's
 * current state is highlighted. Each frame, unless GazeFPSControl reports AutoStopped, it turns
 * this object about the vertical axis toward the head's horizontal facing. Freeze and Unfreeze
 * switch interactability of the stand, walk, run and jump buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GazeFPSMenu : MonoBehaviour {

    const float rotateSpeed = 5;

    public GameObject head;
    public GameObject buttonStand;
    public GameObject buttonWalk;
    public GameObject buttonRun;
    public GameObject buttonJump;
    public GameObject buttonReset;
	
    Vector3 direction;
    Color activeColor = Color.green;
    
    public void Freeze()
    {
        buttonStand.GetComponent<Button>().interactable = false;
        buttonWalk.GetComponent<Button>().interactable = false;
        buttonRun.GetComponent<Button>().interactable = false;
        buttonJump.GetComponent<Button>().interactable = false;
    }
    
    public void Unfreeze()
    {
        buttonStand.GetComponent<Button>().interactable = true;
        buttonWalk.GetComponent<Button>().interactable = true;
        buttonRun.GetComponent<Button>().interactable = true;
        buttonJump.GetComponent<Button>().interactable = true;
    }
    
	// Use this for initialization
	void Start () {
        direction = head.transform.forward;
        UpdateButtons();
	}

    public void OnStand()
    {
        GazeFPSControl.Instance.Stand();
        PlayerControl.Instance.Stand();
        UpdateButtons();
    }

    public void OnWalk()
    {
        GazeFPSControl.Instance.Walk();
        PlayerControl.Instance.Walk();
        UpdateButtons();
    }

    public void OnRun()
    {
        GazeFPSControl.Instance.Run();
        PlayerControl.Instance.Run();
        UpdateButtons();
    }

    public void OnJump()
    {
        // Jump goes only to GazeFPSControl, and the buttons are not recoloured because jump has no
        // highlighted state.
        GazeFPSControl.Instance.Jump();
    }
    
    public void UpdateButtons()
    {
        // Every state button is reset to white first, so a state outside Stand, Walk and Run
        // leaves none highlighted.
        buttonStand.GetComponent<Image>().color = Color.white;
        buttonWalk.GetComponent<Image>().color = Color.white;
        buttonRun.GetComponent<Image>().color = Color.white;

        print(GazeFPSControl.Instance.GetState());

        switch(GazeFPSControl.Instance.GetState())
        {
            case FPSState.Stand: buttonStand.GetComponent<Image>().color = activeColor; break;
            case FPSState.Walk: buttonWalk.GetComponent<Image>().color = activeColor; break;
            case FPSState.Run: buttonRun.GetComponent<Image>().color = activeColor; break;
		}
    }
    
	// Update is called once per frame
	void Update () {
        if (GazeFPSControl.Instance.AutoStopped == false)
        {
            direction = transform.forward;

            // Projecting the head's forward onto the horizontal plane drops its pitch, so only
            // where the head looks sideways steers the menu.
            Vector3 ref_dir = ProjectVectorOnPlane(new Vector3(0, 1, 0), head.transform.forward);

            float angle = Vector3.Angle(direction, ref_dir);

            // Vector3.Angle is unsigned; the sign of the cross product's y component tells which
            // side ref_dir lies on, and that sign picks the turn direction.
            Vector3 cross = Vector3.Cross(direction, ref_dir);
            float rotateDirection = angle;
            if (cross.y < 0)
            {
                rotateDirection = -angle;
            }

            // LerpAngle from 0 with t of 5 times deltaTime takes a fraction of the remaining gap
            // each frame. At 60 fps t is about 0.083, so a 30 degree gap turns about 2.5 degrees,
            // and the turn slows as the gap closes.
            float step = Mathf.LerpAngle(0, rotateDirection, rotateSpeed * Time.deltaTime);

            transform.Rotate(new Vector3(0, step, 0));
        }
	}



    Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 v)
    {
        // With a unit normal, the dot product is the length of v along the normal, and subtracting
        // it leaves the in-plane part: (0.6, 0.8, 0) becomes (0.6, 0, 0).
        planeNormal.Normalize();
        float scale = -Vector3.Dot(planeNormal.normalized, v);

        return v + planeNormal * scale;
    }


}
