/*
 * Spawns fish and shark prefabs at one of three start points and keeps them in two lists.
 * addFromSpawn picks the point and the kind. Tick and Tock pass each beat to every listed
 * creature, and Update drops the creatures whose script reports them dead.
 */
using System.Collections;
using UnityEngine;

public class FishManager : MonoBehaviour
{
    public GameObject fishPrefab;
    public GameObject sharkPrefab;
    public GameObject posStart1GO;
    public GameObject posStart2GO;
    public GameObject posStart3GO;
    public GameObject posStart4GO;
    private Vector3 posStart1;
    private Vector3 posStart2;
    private Vector3 posStart3;
    /// <summary>
    /// fishList holds spawned fish GameObjects, each read back as a FishScript. sharkList holds the
    /// sharks in the same way, read back as SharkScript.
    /// </summary>
    private ArrayList fishList = new ArrayList();
    private ArrayList sharkList = new ArrayList();
    
    // Use this for initialization
    void Start()
    {

        posStart1 = posStart1GO.transform.position;
        posStart2 = posStart2GO.transform.position;
        posStart3 = posStart3GO.transform.position;


    }

    // Update is called once per frame
    void Update()
    {
        

        // Walks backwards so that RemoveAt does not shift elements still to be visited. A dead
        // fish only leaves the list here; its GameObject is destroyed at the end of its own exit
        // tween.
        for (int i = fishList.Count - 1; i >= 0; i--)
        {
            FishScript mypoissonscript = (FishScript) ((GameObject) fishList[i]).GetComponent(typeof(FishScript));
            if (mypoissonscript.isDead())
            {
                fishList.RemoveAt(i);
            }
        }


        for (int i = sharkList.Count - 1; i >= 0; i--)
        {
            SharkScript myrequinscript = (SharkScript) ((GameObject) sharkList[i]).GetComponent(typeof(SharkScript));
            if (myrequinscript.isDead())
            {
                sharkList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// pos 0 and 1 pick the first two start points, and any other value picks the third. type 0
    /// spawns a fish and any other value a shark, so (1, 2) puts a shark at the third point.
    /// </summary>
    public void addFromSpawn(int type, int pos)
    {
        Vector3 myStartVector;
        switch (pos)
        {
            case 0:
                myStartVector = posStart1;
                break;
            case 1:
                myStartVector = posStart2;
                break;
            default:
                myStartVector = posStart3;
                break;
        }
        if(type == 0)
        {
            AddFish(myStartVector);
        }
        else
        {
            AddShark(myStartVector);
        }
    }

    /// <summary>
    /// Calls Tick on every creature still listed, fish before sharks.
    /// </summary>
    public void Tick()
    {
        for(int i=0; i<fishList.Count; i++)
        {
            FishScript mypoissonscript = (FishScript)((GameObject)fishList[i]).GetComponent(typeof(FishScript));
            mypoissonscript.Tick();
        }


        for (int i = 0; i< sharkList.Count; i++)
        {
            SharkScript myrequinscript = (SharkScript)((GameObject)sharkList[i]).GetComponent(typeof(SharkScript));
            myrequinscript.Tick();
        }
    }

    public void Tock()
    {
        for (int i = 0; i < fishList.Count; i++)
        {
            FishScript mypoissonscript = (FishScript)((GameObject)fishList[i]).GetComponent(typeof(FishScript));
            mypoissonscript.Tock();
        }


        for (int i = 0; i < sharkList.Count; i++)
        {
            SharkScript myrequinscript = (SharkScript)((GameObject)sharkList[i]).GetComponent(typeof(SharkScript));
            myrequinscript.Tock();
        }
    }

    private void AddFish(Vector3 pos)
    {
        fishList.Add(Instantiate(fishPrefab, pos, Quaternion.identity));
    }

    private void AddShark(Vector3 pos)
    {
        sharkList.Add(Instantiate(sharkPrefab, pos, Quaternion.identity));
    }
}
