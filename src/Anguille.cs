/*
 * Moves a chain of child sprites as a segmented body along legs set in the Inspector, one step per
 * CalculNextPosition call. Start takes the first child as the head and precomputes each leg's end
 * by chaining the legs from the head's position. Each step moves the head one Direction and turns
 * it to face that way. Every other part then moves into the place and rotation its predecessor
 * just left.
 */
using System.Collections.Generic;
using UnityEngine;

public class Anguille : MonoBehaviour
{
    public Vector3 _InitialDirection;

    private GameManagerScript _GMS;

    private float _DisplacementStep;

    private bool _OnReturnWay;

    /// <summary>
    /// Index 0 is the head, and each later part follows the one before it, so the order of the
    /// children sets the order of the body.
    /// </summary>
    private List<GameObject> _AnguillePart = new List<GameObject>();
    private List<Vector3> _NextPosition = new List<Vector3>();

    /// <summary>
    /// One leg of the path: Direction is the move per step and Distance the number of steps.
    /// Coordonate caches the end point that CalculCoord computes.
    /// </summary>
    [System.Serializable]
    public class Displacement
    {
        public Vector3 Direction;
        public int Distance;

        private Vector3 Coordonate;

        public Vector3 GetCoordonate()
        {
            return Coordonate;
        }
        public void SetCoordonate(Vector3 coordonate)
        {
            this.Coordonate = coordonate;
        }
        public void CalculCoord(Vector3 origin_point)
        {
            this.Coordonate = origin_point + (this.Direction * this.Distance);
        }
    }

    /// <summary>
    /// Must hold at least one leg, because CalculNextPosition indexes it at _CurrentTarget and at
    /// Count - 1.
    /// </summary>
    public List<Displacement> _target_2 = new List<Displacement>();
    
    private Vector3 _OriginPoint;
    private Vector3 _StartPoint;

    private int _CurrentTarget;

    private void OnDrawGizmosSelected()
    {
    }

    // Use this for initialization
    void Start()
    {
        GetAllPart();
        _GMS = GameObject.Find("GameManager").GetComponent(typeof(GameManagerScript)) as GameManagerScript;
        _DisplacementStep = _AnguillePart[0].GetComponent<SpriteRenderer>().sprite.rect.size.x;

        _OriginPoint = _AnguillePart[0].transform.position;
        _StartPoint = _AnguillePart[0].transform.position;


        // Legs chain end to end: with the head at (0,0,0), legs (1,0,0)x3 then (0,1,0)x2 end at
        // (3,0,0) and (3,2,0).
        Vector3 coordo = _AnguillePart[0].transform.position;
        for (int i = 0; i < _target_2.Count; i++) {
            _target_2[i].CalculCoord(coordo);
            coordo = _target_2[i].GetCoordonate();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// GetComponentsInChildren includes this object's own Transform, so that one is skipped.
    /// </summary>
    private void GetAllPart()
    {
        Transform[] transform = GetComponentsInChildren<Transform>();

        foreach (Transform trans in transform)
        {
            // Exclude this gameObject
            if (!trans.gameObject.Equals(this.gameObject))
            {
                // Add this part to root
                _AnguillePart.Add(trans.gameObject);
            }
        }
    }

    public void CalculNextPosition()
    {
        Quaternion quat = _AnguillePart[0].transform.localRotation;

        // Translate uses the object's own axes by default, so the rotation is overwritten before
        // the step and rebuilt from the direction afterwards.
        _AnguillePart[0].transform.rotation = new Quaternion(0, 0, 0, 0);

        Vector3 _SelectedTarget = _target_2[_CurrentTarget].Direction;

        Vector3 prevPosition = _AnguillePart[0].transform.position;
        _AnguillePart[0].transform.Translate(_SelectedTarget);


        // x = -1 rotates the head by -180 degrees and flips it vertically, and x = 1 clears the
        // flip. A y of 1 or -1 adds a turn of 90 or -90 degrees.
        if (Mathf.Round(_SelectedTarget.x) <= -1.0f)
        {
            _AnguillePart[0].transform.Rotate(new Vector3(0, 0, _SelectedTarget.x * 180));
            _AnguillePart[0].GetComponent<SpriteRenderer>().flipY = true;
        }


        if (Mathf.Round(_SelectedTarget.x) >= 1.0f)
        {
            _AnguillePart[0].GetComponent<SpriteRenderer>().flipY = false;
        }

        if (Mathf.Round(_SelectedTarget.y) >= 1.0f || Mathf.Round(_SelectedTarget.y) <= -1.0f)
        {
            _AnguillePart[0].transform.Rotate(new Vector3(0, 0, _SelectedTarget.y * 90));
        }

        // Each part moves to the place and rotation its predecessor held before this step. With
        // the head at (0,0), part 1 at (-1,0) and part 2 at (-2,0), a head step to (1,0) puts part
        // 1 at (0,0) and part 2 at (-1,0).
        for (int i = 1; i < _AnguillePart.Count; i++)
        {
            Quaternion tmp_SaveRot = _AnguillePart[i].transform.localRotation;

            _AnguillePart[i].transform.rotation = new Quaternion(0, 0, 0, 0);

            Vector3 tmp_SavePos = _AnguillePart[i].transform.position;
            Vector3 tmp_Direction = prevPosition - _AnguillePart[i].transform.position;
            _AnguillePart[i].transform.Translate(tmp_Direction);

            _AnguillePart[i].transform.localRotation = quat;

            prevPosition = tmp_SavePos;

            quat = tmp_SaveRot;
        }

        // Once the head is within 1 unit of the leg's end, measured from _OriginPoint, the next
        // leg begins from here. On the last leg the index stays where it is.
        float _CurrTargetDist = Vector3.Distance(_AnguillePart[0].transform.position, GetNextCoordonate(_AnguillePart[0], _target_2[_CurrentTarget]));
        if (_CurrentTarget + 1 < _target_2.Count && _CurrTargetDist < 1.0f)
        {
            _OriginPoint = _AnguillePart[0].transform.position;
            _CurrentTarget++;
        }

        float _nextTargetDistance = Vector3.Distance(_AnguillePart[0].transform.position, _target_2[_target_2.Count - 1].GetCoordonate());

        Debug.Log("_AnguillePart[0].transform.position = " + _AnguillePart[0].transform.position);
        Debug.Log("_target_2[_target_2.Count - 1].GetCoordonate() = " + _target_2[_target_2.Count - 1].GetCoordonate());

        // Vector3 == is approximate in Unity. When the head reaches the final end point, the path
        // restarts at the first leg from the current position.
        if (_AnguillePart[0].transform.position == _target_2[_target_2.Count - 1].GetCoordonate())
        {
            Debug.Log("ARRIVE A LA FIN !");
            _CurrentTarget = 0;
            _OriginPoint = _AnguillePart[0].transform.position;
        }

        if (_nextTargetDistance < 1.0f)
        {
            // DEBUG
            Vector3 distanceIntert = _StartPoint - _AnguillePart[0].transform.position;
            Debug.Log("RESTANT : " + distanceIntert);
        }
    }

    Vector3 GetNextCoordonate(GameObject gm, Displacement displacement)
    {
        Vector3 startCoordonate = _OriginPoint;

        Vector3 nextCoordinate = startCoordonate + (displacement.Direction * displacement.Distance);

        return nextCoordinate;
    }
}
