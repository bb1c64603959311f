/*
 * Drives a fired rocket. Each frame it removes itself once the player is gone or 160 units behind
 * it, sinks toward a cruising height and spins. When it hits an obstacle it removes itself and the
 * enemy that owns that collider.
 */
using UnityEngine;

public class BulletDestroy : MonoBehaviour {

    public GameObject player;

    Vector3 rocketPos;

	void Start ()
    {
        player = GameObject.FindWithTag("Player");
        rocketPos.y = transform.position.y;

	}
	
	// Update is called once per frame
	void Update () {
        // With no player there is nothing to measure distance against, so the rocket removes
        // itself.
        if (player == null)
        {
            Destroy(this.gameObject);
            return;
        }
        if (transform.position.z > player.transform.position.z + 160) 
        {
            Destroy(this.gameObject);
            return;
        }

        // It steps down 0.5 per frame only while above 1.5, so from a y of 3.2 it goes 2.7, 2.2,
        // 1.7, 1.2 and then stays there.
        if (transform.position.y > 1.5f)
        {
            rocketPos = transform.position;
            rocketPos.y -= 0.5f;
            transform.position = rocketPos;
        }


        transform.RotateAround(transform.GetChild(0).transform.position, new Vector3(0, 0, 1), 300 * Time.deltaTime);
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            Debug.Log("desryoing");
            Destroy(this.gameObject);
            if (col.gameObject.GetComponent<EnemyBehaviour>())
            {
                Destroy(col.gameObject);
            }
            else if (col.gameObject.transform.parent.gameObject.GetComponent<EnemyBehaviour>())
            {
                Destroy(col.gameObject.transform.parent.gameObject);
            }
        }
    }
}
