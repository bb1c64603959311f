/*
 * Drives the in-game overlay: the score text, the fuel bar, the pause and missile buttons, and a
 * music toggle. It caches the player object when it starts. Its pause button and the Escape key
 * both set the player's Pause flag and stop time before showing the pause screen, which undoes the
 * pause. PowerUpeffect pushes fuel and score into it on every unpaused frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayHUD : MonoBehaviour {
    public GameObject _goScore;
    public GameObject _goPauseBtn;
    public GameObject _goFuelProgressBar;
    public GameObject _goSoundOn;
    public GameObject _goSoundOff;
    private GameObject mgoPlayer;
    // Use this for initialization
    void Start () {
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
        // The player is looked up by its clone name, so it must exist before this screen starts.
        mgoPlayer = GameObject.Find("Player(Clone)");

 
            SoundHandler.Instance.PlayGameplayBGM();

        
            SetMusic();

        UnityInteractor.Send(eInteractionType.eSHOW_BANNER_BOTTOM_AD, null, null, null);
	}

    public void OnBtnClicked(GameObject goButton)
    {
        string strKey = goButton.name;
        Debug.Log(strKey);

        if (strKey == "Pause")
        {
            SoundHandler.Instance.PlayClick();
            UIHandler.ShowScreen("PauseScreen");
            mgoPlayer.GetComponent<PlayerMove>().Pause = true;
            Time.timeScale = 0;
        }

        if (strKey == "Missile")
        {
            SoundHandler.Instance.PlayClick();
            mgoPlayer.GetComponent<Shooting>().ShootMissile();
        }

        // The visible button shows the current state. While music is on, SoundOn is shown;
        // clicking it stores 0 and swaps to SoundOff.
        if (strKey == "SoundOn")
        {
            PlayerPrefs.SetInt("Music", 0);
            SetMusic();
        }
        if (strKey == "SoundOff")
        {
            PlayerPrefs.SetInt("Music", 1);
            SoundHandler.Instance.PlayClick();
            SetMusic();
        }
    }

    void SetMusic()
    {
        // Music 1 means on. Any other value turns music off, including 0, which GetInt returns for
        // a missing key.
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            _goSoundOn.SetActive(true);
            _goSoundOff.SetActive(false);
            SoundHandler.Instance.PlayBGM();
        }
        else
        {
            _goSoundOn.SetActive(false);
            _goSoundOff.SetActive(true);
            SoundHandler.Instance.PauseSound();
        }
    }

    public void SetFuelVal(float fVal)
    {
        // fVal is expected in the range 0 to 1, the range PowerUpeffect keeps fuel in.
        _goFuelProgressBar.GetComponent<Image>().fillAmount = fVal;
    }

    public void SetPauseBtnActive(bool val)
    {
        _goPauseBtn.GetComponent<Button>().interactable = val;
    }

    public void SetScore(int iScore)
    {
        _goScore.GetComponent<Text>().text = string.Empty + iScore;
    }


	public void Update() {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While the pause button is disabled, Escape cannot pause either.
            if (_goPauseBtn.GetComponent<Button>().interactable)
            {
            SoundHandler.Instance.PlayClick();
            UIHandler.ShowScreen("PauseScreen");
            mgoPlayer.GetComponent<PlayerMove>().Pause = true;
            Time.timeScale = 0;
            }
        }
    }
}
