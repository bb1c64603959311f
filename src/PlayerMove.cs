/*
 * Flies the jet in two phases. On the runway the jet accelerates while the main camera, parented
 * to it, circles it once. Past z 32 the runway is removed, the camera is detached to follow, and
 * flight begins with steering routed through SetplayerRotaion. Hitting an obstacle pauses the jet,
 * shows an explosion and opens the continue screen with time frozen.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float _fSpeed;
    public float tiltAngleZ;
    public float tiltAngleY;
    public float smooth;
    public float tiltAngleX;
    public float playerposY;
    public float mfRunspeed;

    public bool mbRunway;

    public GameObject _goRunway;
    public GameObject _goSubCam;
    public GameObject _goJetExplosion;
    public GameObject[] _goJetArray;
    /// <summary>
    /// Start overwrites this with the stored "Control" value, and any value outside 1–3 leaves the
    /// jet unsteered.
    /// </summary>
    int miControl = 1; //1 accelerometer, 2 touch, 3 drag

    GameObject mgoRunway;
    Vector3 vJetPos;
    Vector3 mvTouchBegPos;

    bool mbPause;
    int miCurrentJetNo;
    float mfRotPrevVal;
    float mfTurnSpeed;
    void Start()
    {
        _goSubCam = Camera.main.gameObject;
        _goSubCam.transform.parent = gameObject.transform;
        mbPause = false;

        miControl = PlayerPrefs.GetInt("Control");
        miCurrentJetNo = PlayerPrefs.GetInt("JetNo");
        // The jet number picks the turn speed. Any other number leaves it at 0, and a Slerp step
        // of 0 never turns the jet.
        if (miCurrentJetNo == 0)
        {
            mfTurnSpeed = 1.7f;
        }
        else if (miCurrentJetNo == 1)
        {
            mfTurnSpeed = 1.9f;
        }
        else if (miCurrentJetNo == 2)
        {
            mfTurnSpeed =2.2f;
        }
        else if (miCurrentJetNo == 3)
        {
            mfTurnSpeed = 2.5f;
        }
        initialize();

        _goJetArray[miCurrentJetNo].SetActive(true);
    }

    public bool Pause 
    { 
        get 
        {
            return mbPause;
        } 

        set 
        {
            mbPause = value;
        } 
    }

    void Update()
    {
        if (mbPause)
        {
            return;
        }

        // mgoRunway reads as null only once its delayed destroy finishes, so this block keeps
        // running for those 2 seconds after takeoff.
        if (_goSubCam && mgoRunway)
        {
            JetIntrodunction();
            if (transform.position.z > 32)
            {
                mbRunway = true;
                Destroy(mgoRunway,2);

                _goSubCam.transform.parent = null;
                _goSubCam.GetComponent<CamaraFollowing>().enabled = true;

                UIHandler.mUIHandler.GetCurrentScreen().GetComponent<GameplayHUD>().SetPauseBtnActive(true);
            }
            else
            {
                mbRunway = false;
            }
        }
        

        if (mbRunway)
        {
            GetComponent<Rigidbody>().velocity = transform.forward * _fSpeed;
            _fSpeed += 0.0001f;
            
            if (miControl == 1)
            {
                // Tilt is scaled by 4 before clamping, so an x reading of 0.1 gives 0.4 and a
                // reading of 0.25 or more gives a full turn.
                SetplayerRotaion(Input.acceleration.x * 4f);
            }

            if (miControl == 2)
            {
                // Holding the left half of the screen turns fully one way and the right half the
                // other way; releasing levels the jet out.
                if (Input.GetMouseButton(0))
                {
                    Debug.Log(Input.mousePosition.x);
                    if (Input.mousePosition.x < Screen.width / 2)
                    {
                        SetplayerRotaion(-1);
                    }
                    else
                    {
                        SetplayerRotaion(1);
                    }
                }
                else
                {
                    SetplayerRotaion(0);
                }
            }

           

            if (miControl == 3)
            {
                // Counts touches still in contact. Only finger 0 steers, by its x offset from
                // where it began divided by 100 px, so 50 px gives 0.5 and 150 px clamps to 1.
                int iCnt = 0;
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                    {
                        iCnt++;
                        if (touch.fingerId < 1)
                        {
                            if (touch.phase == TouchPhase.Began)
                            {
                                mvTouchBegPos = touch.position;
                            }

                            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                float val = touch.position.x - mvTouchBegPos.x;

                                SetplayerRotaion(val / 100f);
                            }
                        }
                    }
                }


                if (iCnt <= 0)
                {
                    SetplayerRotaion(0);
                }
            }
        }
        else if (!mbRunway)
        {
            // During the ground roll past z 0, run speed climbs 0.5 per frame until it reaches 50;
            // the else branch then drops it to 2 and it climbs again.
            if (gameObject.transform.position.z > 0 && mfRunspeed < 50)
            {
                mfRunspeed += 0.5f;
            }
            else 
            {
                mfRunspeed = 2f;
            }

            GetComponent<Rigidbody>().velocity = transform.forward * mfRunspeed;
            // While the jet is below ground past z 4, it is lifted 0.001 per frame starting from
            // −1, keeping the x saved by initialize.
            if (gameObject.transform.position.y < 0)
            {
                if (gameObject.transform.position.z > 4)
                {
                    playerposY += 0.001f;
                    vJetPos.y = playerposY;
                    vJetPos.z = gameObject.transform.position.z;
                    gameObject.transform.position = vJetPos;
                }
            }
        }
    }

    /// <summary>
    /// Clamps the input to −1..1, maps it to a yaw of val·tiltAngleY and a roll of
    /// −val·tiltAngleZ·smooth, then eases toward that pose. With tiltAngleZ 30 and smooth 2, an
    /// input of 0.5 aims for −30 degrees of roll.
    /// </summary>
    void SetplayerRotaion(float val)
    {
        if (val > 1)
        {
            val = 1;
        }

        if (val < -1)
        {
            val = -1;
        }


        float tiltAroundZ = val * tiltAngleZ;
        float tiltAroundY = val * tiltAngleY;
        Quaternion target = Quaternion.Euler(0, tiltAroundY, -tiltAroundZ * smooth);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * mfTurnSpeed);
    }

    /// <summary>
    /// Orbits the camera around the jet about world up at 70 degrees per second. When the yaw drops
    /// below the previous frame's value (say from 359 to 1), the circle is complete, so the camera
    /// snaps behind the jet and −1 is stored to stop later runs.
    /// </summary>
    void JetIntrodunction()
    {
        if (mfRotPrevVal == -1)
        {
            return;
        }

        if (_goSubCam.transform.eulerAngles.y < 360 && _goRunway != null)
        {
			_goSubCam.transform.RotateAround (transform.position, new Vector3 (0, 1, 0), 70f * Time.deltaTime);
        }

        if (_goSubCam.transform.eulerAngles.y < mfRotPrevVal)
        {
            mfRotPrevVal = -1;
            _goSubCam.transform.eulerAngles = Vector3.zero;
            _goSubCam.transform.localPosition = new Vector3(0f, 0.07f, -0.506f);
        }
        else
        {
            mfRotPrevVal = _goSubCam.transform.eulerAngles.y;
        }
    }

    void initialize()
    {
        mbRunway = false;
        mgoRunway = Instantiate(_goRunway);
        _goSubCam.SetActive(true);
        mfRunspeed = 0f;
        playerposY = -1;
        vJetPos = transform.position;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Obstacle")
        {
            Debug.Log("==GameOver==");
            Pause = true;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Disabling the obstacle's collider stops it from triggering again.
            col.enabled = false;
            GameObject exp = Instantiate(_goJetExplosion);

            Vector3 playerpos = gameObject.transform.position;
            Destroy(exp, 2);
            playerpos.z = playerpos.z + 1;
            exp.transform.position = playerpos;
            gameObject.SetActive(false);
            SoundHandler.Instance.PlayBlast();

            Invoke("Crashed", 1);
        }
    }

    /// <summary>
    /// Keeps the jet paused but restores its physics and visibility, and freezes time so the
    /// continue screen is all that runs.
    /// </summary>
    public void Crashed()
    {
        Pause = true;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        UIHandler.ShowScreen("Continue");
        gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void OnGameOver()
    {
        UIHandler.ShowScreen("GameOver");
        Destroy(this.gameObject);
    }

}
