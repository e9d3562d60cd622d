using UnityEngine;

public class SwitchLevel : MonoBehaviour {

    public string m_level;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Clicking does nothing yet and m_level is never read.
        if (Input.GetMouseButtonDown(0))
        {
        }
	
	}
}
