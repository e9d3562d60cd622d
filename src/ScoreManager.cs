using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public TextMesh scoreText;
	private int currentScore;


	// Use this for initialization
	void Start () {
		currentScore = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // The text is rewritten every frame, so score changes show on the next frame.
        scoreText.text = "Score: " + currentScore;
	}

	public void addScore(int score)
	{
		// Negative values subtract; the score has no lower bound.
		currentScore += score;
	}

	public int getScore()
	{
		return currentScore;
	}
}
