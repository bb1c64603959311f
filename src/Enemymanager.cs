/*
 * Spawns enemies ahead of the player on a repeating coroutine once takeoff has happened. The
 * stored mode number picks the prefab, the height and the spawn interval. Every spawn is parented
 * under this object so that DestroyAllEnemies can clear them in one pass.
 */
using UnityEngine;
using System.Collections;

public class Enemymanager : MonoBehaviour
{

    public GameObject[] enemies1;
    public GameObject[] enemies2;
    public float xvalue;
    public float zvalue;
    public float xx;
    public  float _sptimer;
    public int color;
    public GameObject player;

    int miModeNo;
    
	// Use this for initialization
	void Start () {

        // The lookup is delayed so the player instance, which Instantiate names with a "(Clone)"
        // suffix, already exists when SetPlayer searches for it.
        Invoke("SetPlayer", 0.1f);

        miModeNo = PlayerPrefs.GetInt("ModeNo");
        // Mode 1 spawns fastest. Any mode outside 0–2 keeps the interval set in the inspector.
        if (miModeNo == 0)
        {
            _sptimer = 0.06f;
        }
        else if ( miModeNo == 1)
        {
            _sptimer = 0.04f;
        }
        else if (miModeNo == 2)
        {
            _sptimer = 0.06f;
        }
	}
    void SetPlayer()
    {
        player = GameObject.Find("Player(Clone)");
        StartCoroutine(SpawnEnemies());
    }
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Each run waits _sptimer, spawns at most one enemy and then starts a fresh copy of itself.
    /// The chain ends only when the player is gone.
    /// </summary>
    IEnumerator SpawnEnemies()
    {
        yield return new WaitForSeconds(_sptimer);

        if (player == null)
        {
            yield break;
        }

        zvalue = player.transform.position.z + 240;
        // Integer Random.Range excludes its maximum, so color is 1 or 2, which picks enemies1 or
        // enemies2.
        color = Random.Range(1, 3);
        xx = player.transform.position.x;
        xvalue = Random.Range(xx - 100, xx + 100);
        float yPos = 0;

        if (miModeNo == 0)
        {
            yPos = Random.Range(-10f, -5f);
        }
        else if (miModeNo == 1)
        {
            yPos = Random.Range(4f, 6f);
        }
        else if (miModeNo == 2)
        {
            yPos = Random.Range(30f, 32f);
        }

        // Nothing spawns during the runway phase, but the spawn chain keeps running.
        if (player.GetComponent<PlayerMove>().mbRunway == true)
        {
            if (color == 1)
            {
                GameObject enemy = Instantiate(enemies1[miModeNo], new Vector3(xvalue, yPos, zvalue), Quaternion.identity);
                enemy.transform.eulerAngles = new Vector3(-90, Random.Range(0f, 180f), 0);
                if (miModeNo == 2 )
                {
                  
                    enemy.transform.localScale = new Vector3(Random.Range(0.3f, 0.4f), Random.Range(0.3f, 0.4f), 0.1f);
                }
               enemy.transform.parent = gameObject.transform;
            }
            if (color == 2)
            {
                GameObject enemy = Instantiate(enemies2[miModeNo], new Vector3(xvalue, yPos, zvalue), Quaternion.identity);
                enemy.transform.eulerAngles = new Vector3(-90, Random.Range(0f, 180f), 0);
                enemy.transform.parent = gameObject.transform;
            }
        }
        StartCoroutine(SpawnEnemies());
    }

    public void DestroyAllEnemies()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
