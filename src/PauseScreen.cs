/*
 * Handles the pause menu opened from the gameplay HUD while time is stopped. Resume and Escape
 * undo the pause: they restore Time.timeScale, clear the player's Pause flag and return to the
 * HUD. Restart and Menu reset time before unloading the run.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
       gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
        UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);
	}

    public void OnBtnClicked(GameObject goButton)
    {
        string strKey = goButton.name;
        Debug.Log(strKey);
        if (strKey == "Resume")
        {
            SoundHandler.Instance.PlayClick();
            // The pause set Time.timeScale to 0, so Resume, Restart and Menu each set it back to
            // 1. Without this, the next screen or run would start frozen.
            Time.timeScale = 1;
            GameObject.Find("Player(Clone)").GetComponent<PlayerMove>().Pause = false;
            UIHandler.ShowScreen("GameplayHUD");

        
        }
        if (strKey == "Restart")
        {
            SoundHandler.Instance.PlayClick();
            Time.timeScale = 1;
            // Uses the same unload-then-load sequence as GameOver's Restart, and disables the new
            // HUD's pause button.
            GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
            GameObject.Find("GameManager").GetComponent<GameManager>().LoadGame();
            UIHandler.ShowScreen("GameplayHUD");
            UIHandler.mUIHandler.GetCurrentScreen().GetComponent<GameplayHUD>().SetPauseBtnActive(false);
        }
        if (strKey == "Menu")
        {
            SoundHandler.Instance.PlayClick();
            Time.timeScale = 1;
            GameObject.Find("GameManager").GetComponent<GameManager>().UnloadGame();
            UIHandler.ShowScreen("MainMenu");
        }
        if (strKey == "Settings")
        {
            SoundHandler.Instance.PlayClick();
            // SettingsFrom 2 marks the pause screen as the caller; time is not restarted here.
            PlayerPrefs.SetInt("SettingsFrom",2);
            UIHandler.ShowScreen("Settings");
        }

        if (strKey == "MoreGames")
        {
            SoundHandler.Instance.PlayClick();
        }
    }

    public void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundHandler.Instance.PlayClick();
            Time.timeScale = 1;
            GameObject.Find("Player(Clone)").GetComponent<PlayerMove>().Pause = false;
            UIHandler.ShowScreen("GameplayHUD");
        }

    }
}
