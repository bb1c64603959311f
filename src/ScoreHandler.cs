using UnityEngine;

/// <summary>
/// Score accrues per unpaused frame while the jet is on the runway flag.
/// </summary>
public class ScoreHandler : MonoBehaviour {

    private float mfScore;

    // Use this for initialization
    void Start () {
        mfScore = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (gameObject.GetComponent<PlayerMove>().mbRunway && !gameObject.GetComponent<PlayerMove>().Pause)
        {
            // 0.2 per frame gives 12 points per second at 60 fps; it is frame-rate dependent.
            mfScore += 0.2f;
        }
	}

    public int GetScore()
    {
        // Truncates, so a score of 4.8 reports as 4.
        return (int)mfScore;
    }
}
