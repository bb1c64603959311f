/*
 * Runs the main menu: choosing one of three game modes, browsing and buying jets, and opening
 * settings, the shop, the leaderboard and more games. On first start it writes default
 * preferences. It keeps two jet numbers apart. miCurrentJetNo is the jet being viewed, while the
 * "JetNo" preference, read by PowerUpeffect for fuel use, changes only to an unlocked jet. The
 * arrow buttons move the viewed index with wrap-around and animate the jets with iTween.
 * SetJetLock shows the lock, price and buy button for the viewed jet, and buying spends saved
 * points to unlock and select that jet.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject _goLock;
    public GameObject _goMoneyIcon;
    public GameObject _goMoneyText;
    public GameObject _goBuyBtn;
    public GameObject[] _goJetArray;

    public GameObject _goCoinText;

    /// <summary>
    /// Index into _goJetArray of the jet on show; unlike the saved JetNo, it may point at a locked
    /// jet.
    /// </summary>
    int miCurrentJetNo;

    private int iQuit;
    // Use this for initialization
    void Start () {
        // GetInt returns 0 for a missing key, so only a fresh install takes this branch; it
        // unlocks jet 0 so that a jet is available from the start.
        if (PlayerPrefs.GetInt("FirstTime") != 1)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("SFX",1);
            PlayerPrefs.SetInt("Music",1);
            PlayerPrefs.SetInt("Control", 1);
        
            PlayerPrefs.SetInt("UnlockedJetNo" + 0, 1);

            PlayerPrefs.SetInt("Points", 0);
            PlayerPrefs.SetInt("JetNo", 0);
        }


        miCurrentJetNo = PlayerPrefs.GetInt("JetNo");//Current Jet number during JetSelection

        // At start the previous and current index are the same, so both tweens in ChangeJetAnim
        // act on the one viewed jet.
        ChangeJetAnim(miCurrentJetNo);

        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
        SetCoinText();
        SetJetLock(miCurrentJetNo);
        SetMusic();
        
            SoundHandler.Instance.PlayBGM();

        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
	}

    void SetMusic()
    {
       
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                SoundHandler.Instance.PlayMainMenuBGM();
            }
            else
            {
                SoundHandler.Instance.PauseSound();
            }
    }

    public void OnBtnClicked(GameObject goButton)
    {
        string strKey = goButton.name;

        Debug.Log(strKey);

        if (strKey == "Ocean")
        {
            // ModeNo is saved before the game loads; GameOver uses it to pick the high score key
            // and the leaderboard number.
            PlayerPrefs.SetInt("ModeNo", 0);
            LoadGame();
            SoundHandler.Instance.PlayClick();
        }

        if (strKey == "Desert")
        {
            PlayerPrefs.SetInt("ModeNo", 1);
            LoadGame();
            SoundHandler.Instance.PlayClick();
        }

        if (strKey == "Forest")
        {
            PlayerPrefs.SetInt("ModeNo", 2);
            LoadGame();
            SoundHandler.Instance.PlayClick();
        }

        if (strKey == "Settings")
        {
            // SettingsFrom 1 marks the menu as the caller; the pause screen stores 2.
            PlayerPrefs.SetInt("SettingsFrom", 1);
            UIHandler.ShowScreen("Settings");
            SoundHandler.Instance.PlayClick();
        }
        if (strKey == "LeaderBoard")
        {
            SoundHandler.Instance.PlayClick();
            UnityInteractor.Send(eInteractionType.eSHOW_SCORE, null, null, null);
        }
        if (strKey == "MoreGames")
        {
            SoundHandler.Instance.PlayClick();
            UnityInteractor.Send(eInteractionType.eMORE_GAMES, null, null, null);
        }
        if (strKey == "LeftArrow")
        {
            ChangeJet(-1);
            SoundHandler.Instance.PlayClick();
        }
        if (strKey == "RightArrow")
        {
            ChangeJet(1);
            SoundHandler.Instance.PlayClick();
        }
        if (strKey == "Shop")
        {
            OpenShop();
            SoundHandler.Instance.PlayClick();
        }
        if (strKey == "Buy")
        {
            SoundHandler.Instance.PlayClick();
            // Jets 1 to 3 cost 2000, 6000 and 10000, which must match the text set in SetJetLock.
            // Jet 0 has no price because the first run unlocks it. Example: buying jet 2 with 6500
            // points leaves 500 and makes jet 2 the saved JetNo.
            if (miCurrentJetNo == 1)
            {
                if (PlayerPrefs.GetInt("Points") >= 2000)
                {
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 2000);
                    PlayerPrefs.SetInt("UnlockedJetNo" + miCurrentJetNo, 1);
                    PlayerPrefs.SetInt("JetNo", miCurrentJetNo);
                    SetCoinText();
                    SetJetLock(miCurrentJetNo);
                }
                else
                {
                    OpenShop();
                }
            }
            else if (miCurrentJetNo == 2)
            {
                if (PlayerPrefs.GetInt("Points") >= 6000)
                {
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 6000);
                    PlayerPrefs.SetInt("UnlockedJetNo" + miCurrentJetNo, 1);
                    PlayerPrefs.SetInt("JetNo", miCurrentJetNo);
                    SetCoinText();
                    SetJetLock(miCurrentJetNo);
                }
                else
                {
                    OpenShop();
                }
            }
            else if (miCurrentJetNo == 3)
            {
                if (PlayerPrefs.GetInt("Points") >= 10000)
                {
                    PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 10000);
                    PlayerPrefs.SetInt("UnlockedJetNo" + miCurrentJetNo, 1);
                    PlayerPrefs.SetInt("JetNo", miCurrentJetNo);
                    SetCoinText();
                    SetJetLock(miCurrentJetNo);

                }
                else
                {
                    OpenShop();
                }
            }

        }
    }

    private void OpenShop()
    {
        PlayerPrefs.SetInt("ShopFrom", 1);
        UIHandler.ShowScreen("Shop");
    }

    private void LoadGame()
    {
        // The game loads before the HUD is shown, so the HUD can find the player when it starts.
        // GetCurrentScreen then returns that new HUD, and its pause button is disabled.
        GameObject.Find("GameManager").GetComponent<GameManager>().LoadGame();
        UIHandler.ShowScreen("GameplayHUD");
        UIHandler.mUIHandler.GetCurrentScreen().GetComponent<GameplayHUD>().SetPauseBtnActive(false);
    }

    private void ChangeJet(int iVal)
    {

        int iPrevJetNo = miCurrentJetNo;
        miCurrentJetNo += iVal;

        // Wrap-around with four jets: left from 0 gives -1, which becomes 3, and right from 3
        // gives 4, which becomes 0.
        if(miCurrentJetNo < 0)
        {
            miCurrentJetNo = _goJetArray.Length-1;
        }else if(miCurrentJetNo >=_goJetArray.Length)
        {
            miCurrentJetNo = 0;
        }

        // The old index is passed in, and ChangeJetAnim reads the new one from miCurrentJetNo, so
        // that field must be updated first.
        ChangeJetAnim(iPrevJetNo);

        // Only an unlocked jet becomes the saved choice. Browsing onto a locked jet keeps the last
        // unlocked one for flight.
        if(PlayerPrefs.GetInt("UnlockedJetNo"+miCurrentJetNo) == 1)
        {
        PlayerPrefs.SetInt("JetNo",miCurrentJetNo);
        }
    }

    private void ChangeJetAnim(int iPrevJetNo)
    {
        // Any tween still on either jet is removed first, so quick arrow presses do not leave two
        // scale tweens on one object.
        if(_goJetArray[iPrevJetNo].GetComponent<iTween>() != null)
        {
            Destroy(_goJetArray[iPrevJetNo].GetComponent<iTween>());
        }

        if(_goJetArray[miCurrentJetNo].GetComponent<iTween>() != null)
        {
            Destroy(_goJetArray[miCurrentJetNo].GetComponent<iTween>());
        }
        iTween.ScaleTo(_goJetArray[iPrevJetNo], new Vector3(0,0,0), 0.25f);
        // The new jet grows to scale 40 only after the old one has had its 0.25 s to shrink.
        iTween.ScaleTo(_goJetArray[miCurrentJetNo], iTween.Hash("x", 40, "y", 40, "z", 40, "delay", 0.25f, "time",0.25f));

        SetJetLock(miCurrentJetNo);

    }


    public void SetCoinText()
    {
        _goCoinText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("Points");

    }

    public void SetJetLock(int iCh)
    {
        // A missing key reads as 0, so a jet that was never bought counts as locked.
        if (PlayerPrefs.GetInt("UnlockedJetNo" + iCh) == 1)
        {
            _goBuyBtn.SetActive(false);
            _goLock.SetActive(false);
            _goMoneyIcon.SetActive(false);
            _goMoneyText.SetActive(false);
        }
        else
        {
            _goBuyBtn.SetActive(true);
            _goLock.SetActive(true);
            _goMoneyIcon.SetActive(true);
            _goMoneyText.SetActive(true);
        }
        // Indexes other than 1 to 3 leave the price text unchanged.
        switch (iCh)
        {
            case 1:
                _goMoneyText.GetComponent<Text>().text = "2000";
                break;
            case 2:
                _goMoneyText.GetComponent<Text>().text = "6000";
                break;
            case 3:
                _goMoneyText.GetComponent<Text>().text = "10000";
                break;

        }
    }

    public void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The first Escape sends an app-quit interaction with a random flag of 0 or 1, because
            // the int overload of Random.Range excludes its upper bound. Each later press quits
            // the application.
            if (iQuit < 1)
            {
                UnityInteractor.Send(eInteractionType.eAPP_QUIT, string.Empty, string.Empty + (Random.Range(0,2)), null);
            }
            else
            {
                Application.Quit();
            }

            iQuit++;
           }

    }
}
