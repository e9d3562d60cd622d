/*
 * Animates a bar whose width grows linearly from zero to its starting width over _BPMTime seconds
 * after each Launch, then hides it at zero width until it is relaunched.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

	private Vector3 _initialWidthScale;
	private float _delta;
	public float _BPMTime = 10.0f;
	private float _time;
	private bool _run = true;

	// Use this for initialization
	void Start () {
		_initialWidthScale = transform.localScale;
		_time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (_run == true) {
			_delta = Time.time - _time;
			Vector3 size = GetComponent<SpriteRenderer>().bounds.size;
			transform.localScale = new Vector3(_initialWidthScale.x*_delta/_BPMTime, _initialWidthScale.y, _initialWidthScale.z);
		}
		// For example, 1.714 s after Launch(1.714) the ratio reaches 1, so the width snaps to 0
		// and growth stops.
		if (transform.localScale.x >= _initialWidthScale.x) {
			_run = false;
			transform.localScale = new Vector3(0f, _initialWidthScale.y, _initialWidthScale.z);
		}
	}

	public void Launch(float time)
	{
		_BPMTime = time;
		_time = Time.time;
		_run = true;
	}
}
