/*
 * Builds a game session. It spawns the player, the ground plane and the enemy manager, and styles
 * the plane, skybox and fog from the stored mode number. It destroys all three when it is itself
 * destroyed.
 */
using UnityEngine;

public class GamePlayHandler : MonoBehaviour {

    public GameObject _goPlayer;
    public GameObject _goPlane;
    public GameObject _goEnemyManager;
    public Texture[] _texLand;
    public Color[] _colorFog;
    public Color[] _skyBoxColor;
    GameObject mgoplayer;
    GameObject mgoPlane;
    GameObject mgoEnemyManger;

    void Start()
    {
        // The player must exist first, because LoadLand hands the plane to the player's
        // planetransfer component.
        Loadplayer();
        LoadLand();
        LoadEnemymanager();

        // ModeNo indexes _colorFog, _texLand and _skyBoxColor alike, so each array needs an entry
        // for every mode.
        RenderSettings.fogColor = _colorFog[PlayerPrefs.GetInt("ModeNo")];
    }

	// Update is called once per frame
	void Update () {
	}

    void Loadplayer()
    {
        mgoplayer = Instantiate(_goPlayer);

        Camera.main.GetComponent<CamaraFollowing>().Target = mgoplayer;
        // The camera offset is taken at spawn, then following stays off until PlayerMove turns it
        // back on at takeoff.
        Camera.main.GetComponent<CamaraFollowing>().Initialize();

        Camera.main.GetComponent<CamaraFollowing>().enabled = false;
    }

    void LoadLand()
    {
        mgoPlane = Instantiate(_goPlane);
        mgoPlane.GetComponent<MeshRenderer>().material.mainTexture = _texLand[PlayerPrefs.GetInt("ModeNo")];
        Camera.main.GetComponent<Skybox>().material.color = _skyBoxColor[PlayerPrefs.GetInt("ModeNo")];
       
        mgoplayer.GetComponent<planetransfer>().plane = mgoPlane;
    }

    void LoadEnemymanager()
    {
        mgoEnemyManger = Instantiate(_goEnemyManager);
    }

    void OnDestroy()
    {
        if (mgoplayer)
        {
            Destroy(mgoplayer);
        }

        if (mgoEnemyManger)
        {
            Destroy(mgoEnemyManger);
        }
        if (mgoPlane)
        {
            Destroy(mgoPlane);
        }
    }
}
