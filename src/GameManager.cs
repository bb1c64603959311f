/*
 * Creates the gameplay handler prefab on LoadGame and destroys that instance on UnloadGame, if one
 * exists.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public GameObject _goGamePlayHandler;

    GameObject mgoGameplayHandler;
	
    void Start () {
	
	}

    public void LoadGame()
    {
        mgoGameplayHandler = Instantiate(_goGamePlayHandler);
    }

    public void UnloadGame()
    {
        if (mgoGameplayHandler)
        {
            Destroy(mgoGameplayHandler);
        }
    }
}
