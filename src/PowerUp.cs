/*
 * Spins a pickup's two rings and its gas cylinder by fixed degrees each frame, and recolours all
 * three together.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

    public GameObject _goRing1;
    public GameObject _goRing2;
    public GameObject _goGasCylinder;
    public Color[] _colorArray;
   
	// Use this for initialization
	void Start () {
        ChangeColor();
	}

	// Update is called once per frame
	void Update () {
        _goRing1.transform.Rotate(new Vector3(2, 0, 0));
        _goRing2.transform.Rotate(new Vector3(0, -2, 0));
        _goGasCylinder.transform.Rotate(new Vector3(2, -2, 0));
	}

    private void ChangeColor()
    {
        int iRand = Random.Range(0, _colorArray.Length);
        iTween.ColorTo(_goRing1, _colorArray[iRand], 0.3f);
        iTween.ColorTo(_goRing2, _colorArray[iRand], 0.3f);
        iTween.ColorTo(_goGasCylinder, _colorArray[iRand], 0.3f);
       
        // Rescheduling itself every 0.3 s, which matches the tween time, keeps the colour shifting
        // to a new random entry without a break.
        Invoke("ChangeColor", 0.3f);
    }
}
