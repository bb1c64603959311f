/*
 * Manages the player's fuel and the two pickups placed ahead of it. Start picks a per-frame fuel
 * drain from the saved jet number, spawns the pickups and starts a coroutine. Each second, that
 * coroutine moves any pickup the player has passed to a new spot ahead. Update drains fuel only
 * while PlayerMove's mbRunway flag is set and the game is unpaused, sends fuel and score to the
 * HUD, and crashes the player on an empty tank.
 */
using UnityEngine;
using System.Collections;

public class PowerUpeffect : MonoBehaviour {
    
    public GameObject _goPowerUp;
    public GameObject _goFuel;
    public GameObject _goPowerupExp;

    private GameObject mgoPowerUp;
    private GameObject mgoFuel;
    private GameObject mgoGamePlayHUD;
    private float mfPlayerposZ;
    private float mfPlayerposX;
    private float mfPlayerposY;
    private float mfFuelCapacity;
    private float mfFuelEfficiency;
    private int iRandValue;
    private int iTimeCount;
    private ScoreHandler mScoreHandler;
    private bool mbHit;

	// Use this for initialization
	void Start () {
        int iJetNo = PlayerPrefs.GetInt("JetNo");

        // These are drains per frame from a full tank of 1. Jet 0 lasts 2500 frames and jet 3
        // lasts 4000. Any other JetNo leaves the drain at zero.
        if (iJetNo == 0)
        {
            mfFuelEfficiency = 0.0004f;
        }
        else if (iJetNo == 1)
        {
            mfFuelEfficiency = 0.00035f;
        }
        else if (iJetNo == 2)
        {
            mfFuelEfficiency = 0.0003f;
        }
        else if (iJetNo == 3)
        {
            mfFuelEfficiency = 0.00025f;
        }
        
        mfFuelCapacity = 1;
        Initialize();
        StartCoroutine(Power_up());
        mScoreHandler = gameObject.GetComponent<ScoreHandler>();
    }

    /// <summary>
    /// Called by the continue screen when the player pays to keep flying.
    /// </summary>
    public void RefillFuel()
    {
        mfFuelCapacity = 1;
    }

    void GetGameplayHUD()
    {
        mgoGamePlayHUD = UIHandler.mUIHandler.GetCurrentScreen();
    }

    // Update is called once per frame
    void Update ()
    {
        if (gameObject.GetComponent<PlayerMove>().Pause)
            return;
        
        // The HUD is taken from the current screen on the first unpaused frame, so that screen is
        // expected to be the gameplay HUD.
        if (mgoGamePlayHUD == null)
        {
            GetGameplayHUD();
        }

        if (gameObject.GetComponent<PlayerMove>().mbRunway)
        {
            mfFuelCapacity -= mfFuelEfficiency;
        }

        mgoGamePlayHUD.GetComponent<GameplayHUD>().SetFuelVal(mfFuelCapacity);
        mgoGamePlayHUD.GetComponent<GameplayHUD>().SetScore(mScoreHandler.GetScore());
        // An empty tank ends the flight as a crash does; Crashed pauses the jet, so it is called once.
        if (mfFuelCapacity <= 0)
        {
            gameObject.GetComponent<PlayerMove>().Crashed();
        }
    }

    void Initialize()
    {
        mbHit = false;
        mgoPowerUp = Instantiate(_goPowerUp);
        // The int overload of Random.Range excludes its maximum. Each pickup therefore lands 500
        // to 699 units ahead in z, within 10 units to either side, at height -1.
        iRandValue = Random.Range(500, 700);
        mfPlayerposZ = gameObject.transform.position.z + iRandValue;

        mgoPowerUp.transform.position = new Vector3(gameObject.transform.position.x + Random.Range(-10f, 10f), -1, mfPlayerposZ);

        mgoFuel = Instantiate(_goFuel);
        iRandValue = Random.Range(500, 700);
        mfPlayerposZ = gameObject.transform.position.z + iRandValue;
        mgoFuel.transform.position = new Vector3(gameObject.transform.position.x + Random.Range(-10f, 10f), -1, mfPlayerposZ);
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "PowerUpFuel") {
            Explosion();
            mgoPowerUp.SetActive(false);
            // Fuel is capped at a full tank: 0.7 plus 0.5 gives 1.2, which is stored as 1.
            mfFuelCapacity += 0.5f;
            if (mfFuelCapacity > 1)
                mfFuelCapacity = 1;
        }
        if (other.gameObject.tag == "PowerUpMissile") {
            Explosion();
            gameObject.GetComponent<Shooting>().RealodBullet();
        }
    }

    IEnumerator Power_up() {
        mgoPowerUp.SetActive(true);
        // A pickup moves only once the player's z is past it.
        if (gameObject.transform.position.z > mgoPowerUp.transform.position.z) {
            iRandValue = Random.Range(500, 700);
            mgoPowerUp.transform.position = new Vector3(gameObject.transform.position.x + Random.Range(-10f, 10f), -1, gameObject.transform.position.z + iRandValue);
        }
        if (gameObject.transform.position.z > mgoFuel.transform.position.z) {
            iRandValue = Random.Range(500, 700);
            mgoFuel.transform.position = new Vector3(gameObject.transform.position.x + Random.Range(-10f, 10f), -1, gameObject.transform.position.z + iRandValue);
        }
        // WaitForSeconds uses scaled time, so these checks stop while paused. Each pass starts a
        // fresh coroutine for the next second.
        yield return new WaitForSeconds(1);
        StartCoroutine(Power_up());
    }

    void OnDestroy()
    {
        // The pickups are separate scene objects, so they are destroyed together with the player.
        if (mgoPowerUp)
            Destroy(mgoPowerUp);

        if (mgoFuel)
            Destroy(mgoFuel);
    }

    private void Explosion()
    {
        GameObject go = Instantiate(_goPowerupExp);
        Vector3 vExpPos = gameObject.transform.position;
        // The effect appears 5 units ahead of the player and is removed after one second.
        vExpPos.z = gameObject.transform.position.z + 5;
        go.transform.position = vExpPos;
        Destroy(go, 1f);
    }
}
