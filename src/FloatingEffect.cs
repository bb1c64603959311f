/*
 * Makes a rigidbody bob by flipping a small vertical acceleration every second, and rocks its roll
 * between 0 and 4 degrees.
 */
using UnityEngine;

public class FloatingEffect : MonoBehaviour {

    float mfTime;
    float mfTimeDelay;
    Vector3 mvTargetForce;

	// Use this for initialization
	void Start () {
        // This zeroes gravity for the whole physics scene, not only for this object.
        Physics.gravity = Vector3.zero;
        mfTimeDelay = 1;
        mvTargetForce = new Vector3(0, 0.1f, 0);
	}
	
	// Update is called once per frame
	void Update () {
        mfTime += Time.deltaTime;
        if (mfTime > mfTimeDelay)
        {
            mfTime = 0;
            mvTargetForce.y *= -1;
        }

        gameObject.GetComponent<Rigidbody>().AddForce(mvTargetForce, ForceMode.Acceleration);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.PingPong(Time.time + 2, 4));
	}
}
