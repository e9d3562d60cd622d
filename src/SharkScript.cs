/*
 * Drives one shark: each Tick slides it along x by the game manager's movingTranslation, and a
 * trigger collision ends it once. Touching an EndWall plays a spinning, growing fade and subtracts
 * 50 points and one life. Touching a Globe or Plateform plays a darkened upward flip-and-fade and
 * adds 100. Both cases show the change through printScore, and the final tween destroys the
 * object.
 */
using UnityEngine;

public class SharkScript : MonoBehaviour {

    private GameObject GO;
    private GameObject GameManager;
    private GameManagerScript GMScript;
    private bool dead;

	// Use this for initialization
    void Awake()
    {
        dead = false;

        GO = gameObject.transform.gameObject;

        //error excpetion traping
        if (GO == null)
        {
            Debug.Log("ISSUE 0");
        }
        // Looked up once here so each Tick can read movingTranslation from the cached GMScript.
        GameManager = GameObject.Find("GameManager");
        //error excpetion traping
        if (GameManager == null)
        {
            Debug.Log("ISSUE 1");
        }
        //get GameManagerScript
        GMScript = (GameManagerScript)GameManager.GetComponent(typeof(GameManagerScript));
        //error excpetion traping
        if (GMScript == null)
        {
            Debug.Log("ISSUE 2");
        }
    }
	
    // Use this for initialization
	void Start () {
    }

	// Update is called once per frame
	void Update () {
	}

    public void Tick()
    {
		Vector3 fPos;
		// Only x changes: for example, x=3 with a translation of 1.5 gives a target x of 4.5,
		// reached over 0.25 s.
		fPos = new Vector3 (GO.transform.position.x + GMScript.movingTranslation, GO.transform.position.y, GO.transform.position.z);
		LeanTween.move (GO, fPos, 250f / 1000f).setEase (LeanTweenType.easeInCubic).setDelay (0f);
    }

    public void Tock()
    {
     
    }

	void OnTriggerEnter2D(Collider2D other)
	{
        // Each branch needs !dead and sets it through endLevel or die, so only the first collision
        // scores while the death animation plays.
        if (other.gameObject.tag == "EndWall" && !dead)
        {
            endLevel();
            GameObject GameManager = GameObject.Find("GameManager");
            ScoreManager scoreManager = (ScoreManager)GameManager.GetComponent(typeof(ScoreManager));
            scoreManager.addScore(-50);
			FindObjectOfType<GameManagerScript>().m_vie--;
            GameManagerScript TheGameManager = GameManager.GetComponent<GameManagerScript>();
            TheGameManager.printScore(new Vector2(transform.position.x, transform.position.y), "-" + (50));
        }
		else if (other.gameObject.tag == "Globe" && !dead)
		{
            die();
            GameObject GameManager = GameObject.Find("GameManager");
            ScoreManager scoreManager = (ScoreManager)GameManager.GetComponent(typeof(ScoreManager));
			scoreManager.addScore(100);
            GameManagerScript TheGameManager = GameManager.GetComponent<GameManagerScript>();
            TheGameManager.printScore(new Vector2(transform.position.x, transform.position.y), "+" + (100));
		}
        else if (other.gameObject.tag == "Plateform" && !dead)
        {
            die();
            GameObject GameManager = GameObject.Find("GameManager");
            ScoreManager scoreManager = (ScoreManager)GameManager.GetComponent(typeof(ScoreManager));
            scoreManager.addScore(100);
            GameManagerScript TheGameManager = GameManager.GetComponent<GameManagerScript>();
            TheGameManager.printScore(new Vector2(transform.position.x, transform.position.y), "+" + (100));
        }

	}

    internal bool isDead()
    {
        return dead;
    }

    void endLevel()
    {
        dead = true;
        // 730 degrees is two full turns plus 10. The 2 s scale tween doubles the size and destroys
        // the object on completion, while alpha reaches 0 at 1.9 s.
        LeanTween.rotate(GO, new Vector3(0, 0, 730), 2f).setEase(LeanTweenType.easeInCubic).setDelay(0f);
        Vector3 localScale = GO.transform.localScale;
        localScale *= 2;
        LeanTween.scale(GO, localScale, 2f).setEase(LeanTweenType.easeInCubic).setDelay(0f).setOnComplete(onCompleteFunc);
        LeanTween.alpha(GO, 0, 1.9f).setEase(LeanTweenType.easeInCubic).setDelay(0f);
    }

    void die()
    {
        dead = true;
        // Darkens each RGB channel by 0.3, so white becomes (0.7, 0.7, 0.7).
        Color c = this.GetComponent<SpriteRenderer>().color;
        c.r -= 0.3f;
        c.g -= 0.3f;
        c.b -= 0.3f;
        this.GetComponent<SpriteRenderer>().color = c;
        LeanTween.rotate(GO, new Vector3(0, 0, -185), 0.25f).setEase(LeanTweenType.easeInCubic).setDelay(0f);
        Vector3 pos;
        pos = new Vector3(GO.transform.position.x, GO.transform.position.y + 5f, GO.transform.position.z);
        // The 1.5 s rise of 5 units triggers destruction, and the fade ends just before it at 1.4
        // s.
        LeanTween.move(GO, pos, 1.5f).setEase(LeanTweenType.easeInCubic).setDelay(0f).setOnComplete(onCompleteFunc);
        LeanTween.alpha(GO, 0, 1.4f).setEase(LeanTweenType.easeInCubic).setDelay(0f);

    }

    void onCompleteFunc()
    {
        // Reached only from the death tweens' completion, so the object lives until its animation
        // ends.
        Destroy(gameObject);
    }

}
