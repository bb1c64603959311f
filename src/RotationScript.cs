using UnityEngine;

public class RotationScript : MonoBehaviour {

    public Vector3 _vRotAngle;
   
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Rotates by a fixed angle per frame, so spin speed depends on frame rate.
        gameObject.transform.Rotate(_vRotAngle);
	}
}
