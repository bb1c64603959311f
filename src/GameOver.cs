/*
 * Shows the finished run's score, best score and earned points, and leads to a new run or the main
 * menu. Start reads the score from the player's ScoreHandler and passes it to SetScore. SetScore
 * updates the per-mode high score, sends the score out through UnityInteractor and adds a tenth of
 * it to the saved points.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject _goScore;
    public GameObject _goBestScore;
    public GameObject _goPoints;


    void Start()
    {
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
        // SetScore runs from Start, so points are granted each time this screen starts.
        SetScore(GameObject.Find("Player(Clone)").GetComponent<ScoreHandler>().GetScore());

        UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
    }

    public void OnBtnClicked(GameObject goButton) {
        string strKey = goButton.name;
        Debug.Log(strKey);

        if (strKey == "Restart")
        {
            SoundHandler.Instance.PlayClick();
            // The run is unloaded before it is loaded again, so it is rebuilt from scratch; the
            // new HUD's pause button is then disabled, as in MainMenu.LoadGame.
            GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
            GameObject.Find("GameManager").GetComponent<GameManager>().LoadGame();
            UIHandler.ShowScreen("GameplayHUD");
            UIHandler.mUIHandler.GetCurrentScreen().GetComponent<GameplayHUD>().SetPauseBtnActive(false);
        }

        if (strKey == "Menu")
        {
            SoundHandler.Instance.PlayClick();
            GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
            UIHandler.ShowScreen("MainMenu");
        }


    }

    private void SetScore(int iScore)
    {
        _goScore.GetComponent<Text>().text = string.Empty + iScore;

        // The high score is kept per mode, so ModeNo 1 reads and writes "HighScore1".
        if (iScore > PlayerPrefs.GetInt("HighScore" + PlayerPrefs.GetInt("ModeNo")))
        {
            PlayerPrefs.SetInt("HighScore" + PlayerPrefs.GetInt("ModeNo"), iScore);
        }

        int iModeNo = PlayerPrefs.GetInt("ModeNo");

        // Mode numbers are sent one higher, so modes 0 to 2 go out as 1 to 3.
        UnityInteractor.Send(eInteractionType.eSUBMIT_SCORE, string.Empty + (iModeNo + 1), string.Empty + iScore, null);

        _goBestScore.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("HighScore" + PlayerPrefs.GetInt("ModeNo"));
        // Integer division: a score of 347 earns 34 points, and any score below 10 earns none.
        int iPoints = iScore / 10;
        PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + iPoints);
        _goPoints.GetComponent<Text>().text = string.Empty + iPoints;
    }
    public void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundHandler.Instance.PlayClick();
            GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
            UIHandler.ShowScreen("MainMenu");
        }
    }
}
