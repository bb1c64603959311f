/*
 * Runs the screen offered after a run ends, where the player can spend 500 saved points to keep
 * flying. Yes with enough points takes the cost from the "Points" preference, clears the enemies,
 * refills the player's fuel, zeroes its rotation and velocity, and restores time and the Pause
 * flag before showing the gameplay HUD. With too few points, Yes opens the shop. No and the Escape
 * key both end the run through PlayerMove.OnGameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class Continue : MonoBehaviour
{
    public GameObject _goContinueTxt;
    public GameObject _goCoinText;

    void Start()
    {
        gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
        // The 500 shown here must match the cost checked and taken in OnBtnClicked.
        _goContinueTxt.GetComponent<Text>().text = "Do you want to Continue for " + 500 + " Points ?";
        SetCoinText();
        UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
    }

    public void OnBtnClicked(GameObject goButton)
    {
        string strKey = goButton.name;

        if (strKey == "Yes")
        {
            SoundHandler.Instance.PlayClick();
            // Example: with 620 points the player continues and 120 remain; with 480 the shop
            // opens and nothing is taken.
            if (PlayerPrefs.GetInt("Points") >= 500)
            {
                PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 500);
                GameObject.Find("EnemyManager(Clone)").GetComponent<Enemymanager>().DestroyAllEnemies();
                GameObject.Find("Player(Clone)").GetComponent<PowerUpeffect>().RefillFuel();
                GameObject.Find("Player(Clone)").transform.eulerAngles = Vector3.zero;
                GameObject.Find("Player(Clone)").GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Yes, No and Escape each set Time.timeScale back to 1 before leaving this screen.
                Time.timeScale = 1;
                GameObject.Find("Player(Clone)").GetComponent<PlayerMove>().Pause = false;
                UIHandler.ShowScreen("GameplayHUD");
                SetCoinText();
            }
            else
            {
                // ShopFrom 2 records that the shop was opened from this screen; the main menu
                // stores 1.
                PlayerPrefs.SetInt("ShopFrom", 2);
                UIHandler.ShowScreen("Shop");
            }
        }
        if (strKey == "No")
        {
            SoundHandler.Instance.PlayClick();
            Time.timeScale = 1;
            GameObject.Find("Player(Clone)").GetComponent<PlayerMove>().OnGameOver();
        }
        if (strKey == "Shop")
        {
            SoundHandler.Instance.PlayClick();
            PlayerPrefs.SetInt("ShopFrom", 2);
            UIHandler.ShowScreen("Shop");
        }
    }

    public void SetCoinText()
    {
        _goCoinText.GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("Points");
    }
    public void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundHandler.Instance.PlayClick();
            Time.timeScale = 1;
            GameObject.Find("Player(Clone)").GetComponent<PlayerMove>().OnGameOver();
        }
    }
}
