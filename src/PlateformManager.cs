/*
 * Relays each music tick to the platforms. Tick records the state and tints every platform, and
 * the next Update sets _Activate on each Mover whose _Type matches, so each matching platform
 * starts one tween step.
 */
using UnityEngine;

public class PlateformManager : MonoBehaviour {

	GameObject[] _plateformes;
	MusicManager.Music_State _currentType;
	bool _Active = false;

	// Use this for initialization
	void Start () {
		_plateformes = GameObject.FindGameObjectsWithTag ("Plateform");
	}
	
	// Update is called once per frame
	void Update () {
		if (_Active == true) {
			for (int i = 0; i < _plateformes.Length; i++) {
				Mover curPlateform = _plateformes [i].GetComponent<Mover> ();
				if (curPlateform._Type == _currentType) {
					curPlateform._Activate = true;
				}
			}
			_Active = false;
		}
	}

	public void Tick(MusicManager.Music_State type)
	{
		_currentType = type;
		_Active = true;


		for (int i = 0; i < _plateformes.Length; i++) {
			// Platforms show full white only under Groove; every other state dims them to
			// translucent grey.
			if (type != MusicManager.Music_State.State_Groove)
			{
				_plateformes[i].GetComponent<SpriteRenderer>().color = new Color(0.3f,0.3f,0.3f,0.8f);
			}
			else
			{
				_plateformes[i].GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}
}
