/*
 * Runs the coin shop screen. A Buy button records its pack's coin amount, then sends a purchase
 * request carrying the pack number, and InAppSucceedCallBack handles the reply. On success the
 * pending amount is added to "Points" and ads are marked removed. Opening the screen hides the
 * banner ad and requests a full-screen ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour 
{
	/// <summary>
	/// The last Buy button sets this amount, and OnBuySucceed reads it when the reply arrives. For
	/// example, Buy3 sets 4000.
	/// </summary>
	private int miCoinsToBeAdded;

	public GameObject _goCoinText;

	public GameObject _goRemoveAds;

	void Start () 
	{
		gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("HUDCam").GetComponent<Camera>();
		SetRemoveAds();
		SetCoinText();

		UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
		UnityInteractor.Send(eInteractionType.eSHOW_FULL_SCREEN_AD, null, null, null);
	}

	public void OnBtnClicked(GameObject goButton)
	{
		
		string lstrBtnName = goButton.name;

		if(lstrBtnName == "Buy1")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(1);
		}
		else if(lstrBtnName == "Buy2")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(2);
		}
		else if(lstrBtnName == "Buy3")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(3);
		}
		else if(lstrBtnName == "Buy4")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(4);
		}
		else if(lstrBtnName == "Buy5")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(5);
		}
		else if(lstrBtnName == "Buy6")
		{
			SoundHandler.Instance.PlayClick();
			OnBuyBtnClick(6);
		}
		else if(lstrBtnName == "Back")
		{
			SoundHandler.Instance.PlayClick();
			// 1 returns to the main menu and 2 to the Continue screen. Any other value stays here.
			if(PlayerPrefs.GetInt("ShopFrom") == 1)
			{
				UIHandler.ShowScreen("MainMenu");
			}
			else if(PlayerPrefs.GetInt("ShopFrom") == 2)
			{
				UIHandler.ShowScreen("Continue");
			}
		}
	}

	private void OnBuyBtnClick(int iVal)
	{
		// Values outside 1 to 6 keep the previous amount, but the request is still sent.
		switch(iVal)
		{
		 case 1:
			miCoinsToBeAdded = 1000;
			break;
		 case 2:
			miCoinsToBeAdded = 2500;
			break;
		 case 3:
			miCoinsToBeAdded = 4000;
			break;
		 case 4:
			miCoinsToBeAdded = 6000;
			break;
		 case 5:
			miCoinsToBeAdded = 8000;
			break;
		 case 6:
			miCoinsToBeAdded = 11000;
			break;
		}
		// The pack number is sent as text, so pack 3 becomes "3".
		UnityInteractor.Send(eInteractionType.eIN_APP_PURCHASE, string.Empty+iVal, null, new UnityInteractor.CallBackDel(InAppSucceedCallBack));
	}


	private void InAppSucceedCallBack(string str)
	{
		Debug.Log(str);

		// Expects source, pack and result fields. For example, "InApp,3,TRUE" passes every check.
		string[] lstrArray = str.Split(',');	
		if(lstrArray[0] == "InApp" || lstrArray[0] == "Restored")
		{
			if(lstrArray[2] == "TRUE")
			{
				// The pack field only gates the credit. The amount comes from miCoinsToBeAdded.
				if(lstrArray[1] == "1" || lstrArray[1] == "2" || lstrArray[1] == "3" || lstrArray[1] == "4" || lstrArray[1] == "5" || lstrArray[1] == "6" )
				{
					OnBuySucceed();

					// The first successful purchase also removes ads. Later purchases skip this
					// block.
					if(PlayerPrefs.GetInt("RemoveAds") != 1)
					{
						PlayerPrefs.SetInt("RemoveAds",1);
						UnityInteractor.Send(eInteractionType.eHIDE_BANNER_AD, null, null, null);
						SetRemoveAds();
					}
				}
			}
		}
	}

	
	void SetRemoveAds()
	{
		if(PlayerPrefs.GetInt("RemoveAds") == 1)
		{
			// Clearing the text hides the label. While the flag is unset, the label keeps its
			// text.
			_goRemoveAds.GetComponent<Text>().text = string.Empty;
		}
	}

	void OnBuySucceed()
	{
		// For example, 500 points plus a 2500 pack stores 3000.
		PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points") + miCoinsToBeAdded);
		SetCoinText();		
	}

	public void SetCoinText()
	{
		_goCoinText.GetComponent<Text>().text = string.Empty+ PlayerPrefs.GetInt("Points");
	}

	public void FixedUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		}
	}
}
