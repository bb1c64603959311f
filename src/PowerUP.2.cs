/*
 * Runs on the player and keeps one pickup placed ahead of it. Touching a PowerUp-tagged collider
 * hides the pickup, sets a flight speed from the stored "Mode" value and starts a timed height
 * change driven by _count and _upword.
 */
using UnityEngine;
using System.Collections;

public class PowerUP : MonoBehaviour {

    public GameObject player;
    public GameObject _powerup;
    public GameObject _goPowerup;
    float playerposZ;
    float playerposX;
    public static bool _hit;
    int _count;
    Vector3 PlayerPOs;
    bool mbBlink;
    float _upword = 1.5f;
    public static float generTime = 0.3f; // generation Time 
	void Start ()
    {
        PlayerPOs = transform.position;
        _hit = false;
        int speed = Random.Range(500, 900);
        // Integer Random.Range excludes its maximum, so the first pickup sits 500–899 units ahead
        // at height 1.5.
        playerposZ = transform.position.z + speed;

        _powerup = Instantiate(_goPowerup);
        _powerup.transform.position = new Vector3(gameObject.transform.position.x, 1.5f, playerposZ);
        _powerup.transform.position = new Vector3(gameObject.transform.position.x, 1.5f, playerposZ);

        StartCoroutine(Power_up());
	}
	
	// Update is called once per frame
	void Update ()
    {
        // After a pickup, _count rises each frame and at exactly 400 the height goes up 0.1 if
        // still below 9. Past 600, the pickup and collider come back and the height falls 0.1 per
        // frame until it is at or below 1.5, which resets _count.
        if (_count > 600)
        {
            _hit = false;
            _powerup.GetComponent<Renderer>().enabled = true;
            gameObject.GetComponentInChildren<Collider>().enabled = true;

            _upword -= 0.1f;
            if (_upword <= 1.5f)
            {
                _count = 0;
                _upword = 1.5f;
            }
           
        }
        else if (_hit)
        {
            _count++;
            if (_count == 400)
            {
                if (_upword < 9)
                {
			Debug.Log("Am here");
                    _upword += 0.1f;
                }
            }
         }
         // Height is forced to _upword every frame, which holds the player at that level.
         PlayerPOs = transform.position;
         PlayerPOs.y = _upword;
         transform.position = PlayerPOs;
     
    }
   


    /// <summary>
    /// Each pass either moves a passed pickup 500–599 units ahead without waiting, or waits 5
    /// seconds, and then restarts itself. After a move, the next pass finds the pickup ahead and
    /// waits.
    /// </summary>
    IEnumerator Power_up()
    {
        _powerup.GetComponent<Renderer>().enabled = true;
        if (gameObject.transform.position.z > _powerup.transform.position.z)
        {
            int iRandVal = Random.Range(500, 600);

            _powerup.transform.position = new Vector3(gameObject.transform.position.x, 1.5f, gameObject.transform.position.z + iRandVal);
            generTime = 0.06f;
        }
        else
        {
            yield return new WaitForSeconds(5);

            generTime = 0.3f;
        }

        StartCoroutine(Power_up());
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PowerUp")
        {
            // Disabling the child collider stops repeat triggers until Update turns it back on.
            gameObject.GetComponentInChildren<Collider>().enabled = false;
            _hit = true;
            if (_hit)
            {
                _powerup.GetComponent<Renderer>().enabled = false;
                if (PlayerPrefs.GetInt("Mode") == 1)
                {
                    gameObject.transform.GetComponent<PlayerMove>()._fSpeed = 80;
                }
                else if ( PlayerPrefs.GetInt("Mode") == 2 )
                {
                    gameObject.transform.GetComponent<PlayerMove>()._fSpeed = 110;
                }
            }
        }
    }

}
