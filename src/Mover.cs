using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves its object through _target one point per activation, tweening to the current point and
/// then advancing the index.
/// </summary>
public class Mover : MonoBehaviour {

	Vector3 _initialPosition;
	int _currentState;
	public List<Vector3> _target = new List<Vector3>();
	public MusicManager.Music_State _Type;
	public bool _Activate;
	private bool _IsMove = true;
	private float _timeStart;
	
	void OnDrawGizmosSelected()
	{
		// Draws a black line from this transform to each target

		for (int i = 0; i < _target.Count; i++) {
			Gizmos.color = Color.black;
			Gizmos.DrawLine (transform.position, _target [i]);
		}
	}

	// Use this for initialization
	void Start () {
		_initialPosition = transform.position;
		_initialPosition.z = 0;


		//l'ajout de la position initiale pour avoir l'autoboucle.
		for (int i = _target.Count, j = 0; j < i; j++) {
			_target.Insert( (j+j), _initialPosition);
		}

		// Dropping the leading start point and appending one at the end gives A,P,B,P, so each
		// target is followed by a return home.
		_target.RemoveAt (0);

		_target.Insert (_target.Count, _initialPosition);
	}

	// Update is called once per frame
	void Update () 
	{
		if (_IsMove == true) {
			if (_Activate == true) {
				// One 0.3 second tween per activation; the next one can only start after
				// changeCurrentState runs on completion.
				LeanTween.move (gameObject, _target [_currentState], 300f/1000f).setEase (LeanTweenType.easeInCubic).setOnComplete(changeCurrentState);
				_IsMove = false;
			}
		}
	}
		
	public void changeCurrentState()
	{
		// Wraps to the first point after the last, looping the path forever.
		if (_currentState >= _target.Count-1) {
			_currentState = 0;
		} else {
			_currentState++;
		}
		_IsMove = true;
		// Clearing _Activate means the platform waits for the next beat before moving again.
		_Activate = false;
	}
}
