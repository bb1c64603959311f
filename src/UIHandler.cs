using UnityEngine;

/// <summary>
/// Switches the screens: the one shown is destroyed and the named one instantiated from its prefab, so
/// that its Start sets it up afresh. Shows the main menu when it starts.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public GameObject[] _goScreens;

    public static UIHandler mUIHandler;

    GameObject mgoCurrentScreen;

    void Start()
    {
        mUIHandler = this;
        ShowScreen("MainMenu");
    }

    public static void ShowScreen(string strName)
    {
        if (mUIHandler.mgoCurrentScreen)
        {
            Destroy(mUIHandler.mgoCurrentScreen);
        }
        foreach (GameObject goScreen in mUIHandler._goScreens)
        {
            if (goScreen.name == strName)
            {
                mUIHandler.mgoCurrentScreen = Instantiate(goScreen);
            }
        }
    }

    public GameObject GetCurrentScreen()
    {
        return mgoCurrentScreen;
    }
}
