/*
 * Shows a popup with a single main button whose action depends on whether the back button is
 * visible. With the back button shown and a rewarded ad ready, the main button plays the ad and
 * resumes the crashed run. With the back button hidden, it just closes and reopens the cars panel.
 * Every closing path restores Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericPopUp : MonoBehaviour {

	public Text title;
	public Text msg;
	public Text btnText;
	public GameObject backBtn;
	
	private UIManager uiManager;
	private VehicleCamera vehicleCamera;
	private VehicleSelection vehicleSelection;

	private SoundController soundController;
	
	// Use this for initialization
	void Start () 
	{
		uiManager = FindObjectOfType<UIManager>();
		vehicleSelection = FindObjectOfType<VehicleSelection>();
		soundController = FindObjectOfType<SoundController>();
	}
	
	public void InitPopUp(string setTitle,string setMsg,string setBtnText)
	{
		title.text = setTitle;
		msg.text = setMsg;
		btnText.text = setBtnText;
	}

	public void ButtonCLicked()
	{
		if(soundController !=null)
		{
			soundController.ButtonSoundPlay();
		}
		// If the back button is shown but no ad is available, the main button does nothing.
		if(backBtn.activeInHierarchy && Heyzap.HZIncentivizedAd.isAvailable())
		{
			IntegrationManager.Instance.ShowRewardedVideoAds("Heyzapp");
			IntegrationManager.Instance.rewardHeyzapType = "LevelContinue";
			uiManager = FindObjectOfType<UIManager>();
			vehicleCamera = FindObjectOfType<VehicleCamera>();
		
			uiManager.crashedImg.SetActive(false);
			// Clearing isEndingPoint, together with hiding the crash image, lets play continue
			// after the ad.
			vehicleCamera.isEndingPoint=false;
			Destroy(gameObject);
		
		
			Time.timeScale = 1;

		}
		else if(!backBtn.activeInHierarchy)
		{
			Destroy(gameObject);
		
			Time.timeScale = 1;
		
			if(vehicleSelection != null)
			{
				vehicleSelection.carsPanel.SetActive(true);
			}
		}
	}
	
	public void BackButtonCLicked()
	{
		if(soundController !=null)
		{
			soundController.ButtonSoundPlay();
		}
		uiManager = FindObjectOfType<UIManager>();
		if(uiManager != null)
		{
			// The game-over popup is requested with zero delay, then this popup destroys itself.
			uiManager.DelayPopUpShow("GameOver", 0f);
		print("game over ");
		}
		Destroy(gameObject);
		Time.timeScale = 1;
	}
}
