/*
 * Runs the settings screen, where sound effects and music are switched on or off and the control
 * scheme is cycled, all stored in PlayerPrefs. Start caches the two bar positions before the Set
 * methods read them, then applies the saved state. An "on" flag is shown by moving its bar to the
 * right. The Back button and Escape both leave the screen, going to whichever screen the
 * "SettingsFrom" value names.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour 
{
	public GameObject _goSfxBar;
	public GameObject _goMusicBar;
	public GameObject _goControlImg;
	public Sprite[] _imgControl;

	/// <summary>
	/// These are the off positions of the bars. The "on" position is always worked out from them,
	/// so repeated toggles never drift.
	/// </summary>
	Vector3 mvSfxPos;
	Vector3 mvMusicPos;


	void Start () 
	{
		// This must run before SetSfx and SetMusic, which place the bars relative to these values.
		mvSfxPos = _goSfxBar.transform.position;
		mvMusicPos = _goMusicBar.transform.position;
		
		gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();

		SetSfx();
		SetMusic();
		SetControl();

		UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
	}

	public void OnBtnClicked(GameObject goButton)
	{

		string lstrBtnName = goButton.name;
		Debug.Log(lstrBtnName);
		if(lstrBtnName == "SfxBtn")
		{
			// Any value other than 1 becomes 1. A missing key reads as 0, so the first tap turns
			// effects on.
			if(PlayerPrefs.GetInt("SFX") == 1)
				PlayerPrefs.SetInt("SFX",0);
			else
				PlayerPrefs.SetInt("SFX",1);

			SetSfx();
			SoundHandler.Instance.PlayClick();
			
		}
		else if(lstrBtnName == "MusicBtn")
		{
			if(PlayerPrefs.GetInt("Music") == 1)
				PlayerPrefs.SetInt("Music",0);
			else
				PlayerPrefs.SetInt("Music",1);

			SetMusic();
			SoundHandler.Instance.PlayClick();
		}
		else if(lstrBtnName == "Controls")
		{
			// Cycles 1→2→3→1, and any other stored value is left unchanged.
			if(PlayerPrefs.GetInt("Control") == 1)
				PlayerPrefs.SetInt("Control",2);
			else if(PlayerPrefs.GetInt("Control") == 2)
				PlayerPrefs.SetInt("Control",3);
			else if(PlayerPrefs.GetInt("Control") == 3)
				PlayerPrefs.SetInt("Control",1);
			
			SetControl();
			SoundHandler.Instance.PlayClick();
		}
		else if(lstrBtnName == "Back")
		{
			// A value other than 1 or 2 shows no screen, but the click still plays.
			if(PlayerPrefs.GetInt("SettingsFrom") == 1)
			{
				UIHandler.ShowScreen("MainMenu");
			}
			else if(PlayerPrefs.GetInt("SettingsFrom") == 2)
			{
				UIHandler.ShowScreen("PauseScreen");
			}
			
			SoundHandler.Instance.PlayClick();
		}
	}

	void SetSfx()
	{
		if(PlayerPrefs.GetInt("SFX") == 1)
		{
			Vector3 lvPos = mvSfxPos;
			// When on, the bar sits 1.1 world units right of its off position.
			lvPos.x+=(1.1f);
			_goSfxBar.transform.position = lvPos;
		}
		else
			_goSfxBar.transform.position = mvSfxPos;
	}
	
	void SetMusic()
	{
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			Vector3 lvPos = mvMusicPos;
			lvPos.x+=(1.1f);
			_goMusicBar.transform.position = lvPos;
			// The flag also drives playback. Because Start calls this method, opening the screen
			// applies the saved music state.
			SoundHandler.Instance.PlayMainMenuBGM();
		}
		else
		{
			_goMusicBar.transform.position = mvMusicPos;
			SoundHandler.Instance.PauseSound();
		}
	}

	void SetControl()
	{
		// Control values 1 to 3 pick sprites 0 to 2.
		_goControlImg.GetComponent<Image>().sprite = _imgControl[PlayerPrefs.GetInt("Control")-1];
	}
	
	public void Update()
	{
		// Escape repeats the Back button's navigation.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			if(PlayerPrefs.GetInt("SettingsFrom") == 1)
			{
				UIHandler.ShowScreen("MainMenu");
			}
			else if(PlayerPrefs.GetInt("SettingsFrom") == 2)
			{
				UIHandler.ShowScreen("PauseScreen");
			}
			
			SoundHandler.Instance.PlayClick();
		}
	}
}
