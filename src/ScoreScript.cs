/*
 * Fades a floating score text by lowering its alpha over time and deactivating the object once
 * alpha goes negative; StartAff restarts the display with new text and position, and a zero
 * timeOnScreen counts as 2.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {

    public float timeOnScreen;
    private float timePassed;

	// Use this for initialization
	void Start () {
        if (timeOnScreen == 0)
        {
            timeOnScreen = 2;
        }
        timePassed = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        timePassed += Time.deltaTime;
        Color c = GetComponent<TextMesh>().color;
        // With timeOnScreen 2, alpha stays clamped at 1 until 0.4 s, then falls to 0 at 2.4 s.
        c.a = 1.2f - (timePassed / timeOnScreen);
        if (c.a > 1)
        {
            c.a = 1;
        }
        GetComponent<TextMesh>().color = c;

        if (c.a < 0)
        {
            gameObject.SetActive(false);
        }
	}

    public void StartAff(Vector2 position, string v)
    {
        GetComponent<TextMesh>().text = v;
       transform.position = new Vector3(position.x, position.y, 2);

       Color c = GetComponent<TextMesh>().color;
       c.a = 1;
       GetComponent<TextMesh>().color = c;

       if (timeOnScreen == 0)
       {
           timeOnScreen = 2;
       }
       timePassed = 0.0f;
    }
}
