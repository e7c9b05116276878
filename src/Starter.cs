using UnityEngine;

public class Starter : MonoBehaviour {

    public GameObject go1;
    public GameObject go2;

    /// <summary>
    /// Both objects are activated once at start; neither reference may be null.
    /// </summary>
    void Start () {
        go1.SetActive(true);
        go2.SetActive(true);
    }
    
	// Update is called once per frame
	void Update () {
	
	}
}
