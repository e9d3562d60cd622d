/*
 * Runs a timed set. It holds the shared movingTranslation and life count and spawns fish and
 * sharks on beats. Each Tick and Tock goes on to the sibling FishManager, PlateformManager and
 * GlobeManager and to the DJ_platine Deformer. When lives reach zero, the end text appears, beats
 * stop being handled, and a click loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    public int CurrentLevel;
    /// <summary>
    /// The horizontal step each fish takes per Tick. Reverse negates it, and UnReverse restores the
    /// value saved at Start.
    /// </summary>
    public float movingTranslation;
    public float OriginMovingTranslation;
    private int nbTick;
    public int m_vie = 10;
    public TextMesh TimeText;
    private float ElapsedTime;

    public TextMesh endText;
    private bool isOver;

    public Vector3[] level1Spawn;
    private bool[] level1SpawnState;

    private GameObject[] texts;

    FishManager FScript;
    PlateformManager PScript;

    GlobeManager GScript;

    // Use this for initialization
    void Start()
    {
        // Sizes LeanTween for up to 120 simultaneous tweens; each fish runs several tweens during
        // its exit.
        LeanTween.init(120);
        isOver = false;
        ElapsedTime = 0.0f;
        nbTick = 0;
        // These components must sit on this same GameObject; otherwise GetComponent returns null
        // and Tick fails.
        FScript = (FishManager)GetComponent(typeof(FishManager));
        PScript = (PlateformManager)GetComponent(typeof(PlateformManager));
        GScript = (GlobeManager)GetComponent(typeof(GlobeManager));
        OriginMovingTranslation = movingTranslation;

        Color colorOrigine = endText.GetComponent<TextMesh>().color;
        colorOrigine.a = 0.0f;
        endText.GetComponent<TextMesh>().color = colorOrigine;

        level1SpawnState = new bool[level1Spawn.Length];
        for (int i=0;i<level1Spawn.Length; i++)
        {
            level1SpawnState[i] = false;
        }

        // Ten popup objects are found by name, hidden, and reused by printScore. A name that is
        // missing leaves null, and the SetActive below throws.
        texts = new GameObject[10];
        texts[0] = GameObject.Find("Text (1)");
        texts[1] = GameObject.Find("Text (2)");
        texts[2] = GameObject.Find("Text (3)");
        texts[3] = GameObject.Find("Text (4)");
        texts[4] = GameObject.Find("Text (5)");
        texts[5] = GameObject.Find("Text (6)");
        texts[6] = GameObject.Find("Text (7)");
        texts[7] = GameObject.Find("Text (8)");
        texts[8] = GameObject.Find("Text (9)");
        texts[9] = GameObject.Find("Text (10)");

        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].SetActive(false);
        }





    }

    /// <summary>
    /// Takes the first inactive popup. If all ten are busy, the score text is dropped.
    /// </summary>
    public void printScore(Vector2 position, string v)
    {
        int index = -1;
        for(int i=0; i < texts.Length; i++)
        {
            if (!texts[i].activeSelf) {
                index = i;
                break;
            }
                
        }
        if (index != -1) { 
            texts[index].SetActive(true);
            texts[index].GetComponent<ScoreScript>().StartAff(position, v);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fish decrement lives without a floor, so this clamps them at 0.
        if(m_vie<0) { m_vie = 0; }
       

        ElapsedTime += Time.deltaTime;
        float time = 60 - ElapsedTime;


        if (m_vie <= 0)
        {
            time = 0;
            Color colorOrigine = endText.GetComponent<TextMesh>().color;
            colorOrigine.a = 1.0f;
            endText.GetComponent<TextMesh>().color = colorOrigine;

            endText.text = "Set is over!\n" +
            "Score: " + GetComponent<ScoreManager>().getScore() + "\n" +
            " Click to leave \n" +
            " the club !"
            ;
            isOver = true;
        }

        string stringTime = "";
        // Formats the seconds left as tens, units and tenths: 42.37 gives "42.3s".
        stringTime += ((int)(time / 10));
        stringTime += (int)(time % 10);

        stringTime += ".";

        stringTime += (int)((time * 10) % 10);
        stringTime += "s";


        print(m_vie);

        // The on-screen text shows the remaining lives, not the time.
        TimeText.text = m_vie.ToString();




        // isOver stays true once it is set, so the Menu loads on the first click after lives run
        // out.
        if ((isOver) && Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("Menu");
        }
    }


    void Victory()
    {
    }

    public void Reverse()
    {
        movingTranslation *= -1;
    }
    public void UnReverse()
    {
        movingTranslation = OriginMovingTranslation;
    }

    public void Tick(MusicManager.Music_State m_state)
    {
        if (!isOver)
        {
            if (movingTranslation < 0)
            {
                nbTick +=1;
            }
            // nbTick counts only ticks while movingTranslation is negative. Spawning happens on
            // every fourth such tick (4th, 8th, …) and pauses otherwise.
            if (nbTick % 4 == 0 && movingTranslation < 0)
            {
                float fishtype = Random.value;
                float fishtype2 = Random.value;
                float fishtype3 = Random.value;
                // Each of the three lanes draws independently: above 0.66 gives a fish, 0.33 to
                // 0.66 a shark, and otherwise nothing. fishtype feeds start point 1, fishtype2
                // point 2, and fishtype3 point 0.
                if (fishtype > 0.33f)
                {
                    if (fishtype > 0.66f)
                    {
                        FScript.addFromSpawn(0, 1);
                    }
                    else
                    {
                        FScript.addFromSpawn(1, 1);
                    }
                }

                if (fishtype2 > 0.33f)
                {
                    if (fishtype2 > 0.66f)
                    {
                        FScript.addFromSpawn(0, 2);
                    }
                    else
                    {
                        FScript.addFromSpawn(1, 2);
                    }
                }

                if (fishtype3 > 0.33f)
                {
                    if (fishtype3 > 0.66f)
                    {
                        FScript.addFromSpawn(0, 0);
                    }
                    else
                    {
                        FScript.addFromSpawn(1, 0);
                    }
                }


            }
            // Beats reach fish, platforms, globes and the DJ_platine Deformer only while the set
            // is running.
            FScript.Tick();
            print(m_state);
            PScript.Tick(m_state);
            GScript.Tick(m_state);
            GameObject.Find("DJ_platine").GetComponent<Deformer>().Tick();
        }


    }

    public void Tock()
    {
        if (!isOver)
        {
            GameObject.Find("DJ_platine").GetComponent<Deformer>().Tock();
            FScript.Tock();
        }
    }

    void Defeat()
    {


    }
}
