/*
 * Toggles an obstacle between deflated and inflated on HipHop beats and sways it ±10 degrees each
 * frame.
 */
using UnityEngine;

public class Globe : MonoBehaviour
{

    public bool _inflated;
    private Sprite _deflatedSprite;
    public Sprite _inflatedSprite;
    public  bool _Activate;

    private float _speedRotate;
    private float _currentRotate;
    // Use this for initialization
    void Start()
    {
        _deflatedSprite = GetComponent<SpriteRenderer>().sprite;
        // Starts deflated with its box collider off. The sprite present at Start is kept as the
        // deflated look.
        GetComponent<BoxCollider2D>().enabled = false;

        _speedRotate = 0.15f;
    }

    // Update is called once per frame
    void Update()
    {
        _currentRotate += _speedRotate;

        transform.Rotate(new Vector3(0, 0, 1), _speedRotate);

        if (_currentRotate >= 10.0f)
        {
            _speedRotate = -(0.15f);
        }

        if (_currentRotate <= -10.0f)
        {
            _speedRotate = 0.15f;
        }
    }

    public void Tick(MusicManager.Music_State state)
    {
        // Only a globe with _Activate set flips, and only in the HipHop state. It alternates on
        // each such tick, and its BoxCollider2D is on only while it is inflated.
        if (_Activate && state == MusicManager.Music_State.State_HipHop)
        {
            if (_inflated)
            {
                GetComponent<SpriteRenderer>().sprite = _deflatedSprite;
                GetComponent<BoxCollider2D>().enabled = false;
                _inflated = false;
            }
            else
            {

                GetComponent<SpriteRenderer>().sprite = _inflatedSprite;
                GetComponent<BoxCollider2D>().enabled = true;
                _inflated = true;
            }
        }
        // Outside HipHop the globe is dimmed to grey at 0.8 alpha but keeps its current inflation
        // and collider.
        if (state != MusicManager.Music_State.State_HipHop)
        {
            GetComponent<SpriteRenderer>().color = new Color(0.3f,0.3f,0.3f, 0.8f);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
}
