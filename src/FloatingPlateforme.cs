/*
 * Rocks the object back and forth about z, reversing at ±10 accumulated degrees.
 */
using UnityEngine;

public class FloatingPlateforme : MonoBehaviour
{
    public float _speedRotate = 0.03f;
    private float _initialSpeedRotate;
    private float _currentRotate;
    private Vector3 _translate;

    // Use this for initialization
    void Start()
    {        
        _initialSpeedRotate = _speedRotate;
    }

    // Update is called once per frame
    void Update()
    {
        _currentRotate += _speedRotate;

        transform.Rotate(new Vector3(0, 0, 1), _speedRotate);

        if (_currentRotate >= 10.0f)
        {
            // At 0.03 degrees per frame, each 10-degree swing takes about 334 frames, so its
            // duration depends on the frame rate.
            _speedRotate = -_speedRotate;
        }

        if (_currentRotate <= -10.0f)
        {
            _speedRotate = _initialSpeedRotate;
        }
    }
}
