using UnityEngine;

/// <summary>
/// Each Fire1 press advances the eel by one step.
/// </summary>
public class RaltaBex : MonoBehaviour
{
    private GameObject plateforme;
    private Mover mover_plateforme;


    // Use this for initialization
    void Start()
    {
        plateforme = GameObject.Find("Plateforme");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            GameObject.Find("Anguille").GetComponent<Anguille>().CalculNextPosition();
        }

        if (Input.GetButtonUp("Fire1"))
        {
        }
    }


}
