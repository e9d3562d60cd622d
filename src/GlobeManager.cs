using UnityEngine;

/// <summary>
/// Forwards beats to every object tagged Globe found at start.
/// </summary>
public class GlobeManager : MonoBehaviour
{

    GameObject[] _globes;

    // Use this for initialization
    void Start()
    {
        // Globes created later are not in this array and never get Tick.
        _globes = GameObject.FindGameObjectsWithTag("Globe");

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Tick(MusicManager.Music_State state)
    {
        for (int i = 0; i < _globes.Length; i++)
        {
            _globes[i].GetComponent<Globe>().Tick(state);
        }
    }
}
