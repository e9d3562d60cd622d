/*
 * Drives one fish: it picks a random sprite at Awake, slides along x by the game manager's
 * movingTranslation on each beat, and ends itself on triggers. Reaching an EndWall scores +100 and
 * plays a spin-and-grow exit. Hitting a Globe or Plateform costs 50 points and one life and plays
 * a fall. Both exits set the dead flag, which FishManager polls, and destroy the object when their
 * tween completes.
 */
using UnityEngine;

public class FishScript : MonoBehaviour
{
    private GameObject GO;
    private GameObject GameManager;
    private GameManagerScript GMScript;
    private bool dead;

    public Sprite fish1;
    public Sprite fish2;
    public Sprite fish3;

    private Vector3 scaleBF;

    /// <summary>
    /// Initialisations.
    /// </summary>
    void Awake()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // Sprite odds: fish1 about 33%, fish3 about 0.67 x 0.34 ≈ 23% from a second independent
        // draw, and fish2 the remaining ≈ 44%.
        if (Random.value > 0.33f)
        {
            if (Random.value > 0.66f)
                sr.sprite = fish3;
            else
                sr.sprite = fish2;
        }
        else
        {
            sr.sprite = fish1;
        }
        dead = false;
        GO = gameObject.transform.gameObject;
        if (GO == null)
        {
            print("ISSUE 0");
        }
        // Found by name. Tick reads movingTranslation from its GameManagerScript, so the scene
        // needs an object named GameManager that carries that script.
        GameManager = GameObject.Find("GameManager");
        if (GameManager == null)
        {
            print("ISSUE 1");
        }
        GMScript = (GameManagerScript)GameManager.GetComponent(typeof(GameManagerScript));
        if (GMScript == null)
        {
            print("ISSUE 2");
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Tick()
    {
        // move

        Vector3 targetPosition;

        Vector3 pos = GO.transform.position;  // local
        // Only x changes: each Tick slides the fish by movingTranslation over 0.25s, and a
        // negative value moves it the other way.
        targetPosition = new Vector3((pos.x + GMScript.movingTranslation), GO.transform.position.y, GO.transform.position.z);

        LeanTween.move(GO, targetPosition, 0.25f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f);

    }

    public void Tock()
    {
    }


    private void onCompleteFuncTock() {
        Vector3 scale = GO.transform.localScale;
        scale.x = scale.x - 0.05f;
        scale.y = scale.y + 0.05f;

        LeanTween.scale(GO, scaleBF, 0.12f).setEase(LeanTweenType.easeInOutSine).setDelay(0.0f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The dead check lets each fish score or lose a life at most once, even if more triggers
        // arrive while its exit tween plays.
        if (other.gameObject.tag == "EndWall" && !dead)
        {

            endLevel();
            GameObject managerObject = GameObject.Find("GameManager");
            ScoreManager managerScore = (ScoreManager)managerObject.GetComponent(typeof(ScoreManager));
            managerScore.addScore(100);
            GameManagerScript myGameManagerScript = managerObject.GetComponent<GameManagerScript>();
            myGameManagerScript.printScore(new Vector2(transform.position.x, transform.position.y), "+"+100);
        }
        else if (other.gameObject.tag == "Globe")
        {
            if (!dead)
            {
                die();
                GameObject managerObject = GameObject.Find("GameManager");
                ScoreManager managerScore = (ScoreManager)managerObject.GetComponent(typeof(ScoreManager));
                managerScore.addScore(-50);
                // Lives have no floor here; GameManagerScript.Update clamps them at 0 and ends the
                // set.
                FindObjectOfType<GameManagerScript>().m_vie -= 1;
                GameManagerScript myGameManagerScript = managerObject.GetComponent<GameManagerScript>();
                myGameManagerScript.printScore(new Vector2(transform.position.x, transform.position.y), "-" + 50);
            }
        }
        else if (other.gameObject.tag == "Plateform")
        {
            if (!dead)
            {
                print("Collide !");
                die();
                GameObject managerObject = GameObject.Find("GameManager");
                ScoreManager managerScore = (ScoreManager)managerObject.GetComponent(typeof(ScoreManager));
                managerScore.addScore(-50);
                FindObjectOfType<GameManagerScript>().m_vie -= 1;
                GameManagerScript myGameManagerScript = managerObject.GetComponent<GameManagerScript>();
                myGameManagerScript.printScore(new Vector2(transform.position.x, transform.position.y), "-" + 50);
            }
        }

    }

    internal bool isDead()
    {
        return dead;
    }

    private void endLevel()
    {
        // dead is set before the tweens start, so FishManager drops the fish at its next Update
        // while the exit is still playing.
        dead = true;


        //Fade
        LeanTween.rotate(GO, new Vector3(0f, 0f, 730f), 2f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f);
        Vector3 targetscale;

        targetscale = GO.transform.localScale;
        targetscale = targetscale * 2;
        // When this scale tween completes, the fish is destroyed; the 730-degree spin and the 1.9s
        // fade run alongside it.
        LeanTween.scale(GO, targetscale, 2f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f).setOnComplete(onCompleteFunc);
        LeanTween.alpha(GO, 0.0f, 1.9f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f);

    }

    private void die()
    {
        dead = true;

        Color colorOrigine = GetComponent<SpriteRenderer>().color;
        // Darkens each channel by 0.3, so white becomes (0.7, 0.7, 0.7). The fish then turns to
        // -185 degrees, rises 5 units over 1.5s and fades, and is destroyed when the rise
        // completes.
        colorOrigine.r = colorOrigine.r - 0.3f;
        colorOrigine.g = colorOrigine.g - 0.3f;
        colorOrigine.b = colorOrigine.b - 0.3f;
        GetComponent<SpriteRenderer>().color = colorOrigine;

        LeanTween.rotate(GO, new Vector3(0f, 0f, -185f), 0.25f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f);
        Vector3 targetPosition;

        Vector3 pos = GO.transform.position;  // local
        targetPosition = new Vector3(pos.x, GO.transform.position.y + 5, GO.transform.position.z);

        LeanTween.move(GO, targetPosition, 1.5f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f).setOnComplete(onCompleteFunc);


        LeanTween.alpha(GO, 0.0f, 1.4f).setEase(LeanTweenType.easeOutSine).setDelay(0.0f);


    }

    private void onCompleteFunc()
    {
        Destroy(gameObject);
    }
}
