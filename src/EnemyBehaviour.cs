/*
 * An enemy that rises into place when spawned and removes itself once the player has flown past it
 * in z.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {

    public GameObject player;
    public float xx;
    public GameObject explosion;

    public static int showScore;

	void Start () {
        player = GameObject.Find("Player(Clone)");
        // MoveFrom starts the enemy at y −20 and moves it up to its spawned spot over one second,
        // while RotateTo turns it to a random yaw of 300–599.
        iTween.MoveFrom(this.gameObject, iTween.Hash("y", -20, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("y", Random.Range(300, 600), "time", 1, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
        if (player != null)
        {
            xx = player.transform.position.x;
            float zz = player.transform.position.z;
            if (this.transform.position.z < zz)
            {
                Destroy(this.gameObject);
            }
        }
	}
}
