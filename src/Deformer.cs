/*
 * Pulses the object's width. Each Tick (to 1.5) or Tock (to 1.3) arms one tween out and back to 1,
 * each half lasting 0.1s.
 */
using UnityEngine;

public class Deformer : MonoBehaviour
{
    private SpriteRenderer _target;

    private bool _Fat;
    private bool _Active = true;

	private float _speed = 0.1f;
	private float _size = 1.3f;
    // Use this for initialization
    void Start()
    {
        _target = gameObject.GetComponent<SpriteRenderer>();
        if (_target == null)
            Debug.LogError("PERSONNAL : You did not set the sprite");
    }

    void Update()
    {
        // Each Tick or Tock arms a single pulse for the next frame, and the first pulse runs at
        // start.
        if (_Active)
        {
			LeanTween.scaleX(gameObject, _size, _speed).setOnComplete(Minimize);

            _Active = false;
        }
    }

    void Minimize()
    {
		LeanTween.scaleX(gameObject, 1, _speed);
    }

    public void Tock()
    {
        _Active = true;
		_size = 1.3f;
    }

    public void Tick()
    {
        _Active = true;
        _size = 1.5f;
    }
}
