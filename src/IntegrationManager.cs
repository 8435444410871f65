using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands the game's ad, log and purchase requests on to the services. The ad IDs are the values
/// that LoadXML stores.
/// </summary>
public class IntegrationManager : MonoBehaviour {

	public static IntegrationManager Instance;

	public bool UnityTestAds;
	public string rewardHeyzapType;
	public GameObject GenericPopUp;
	public Text status_txt;

	public string AdmobBannerID { get { return PlayerPrefs.GetString("AdmobBannerID"); } }
	public string AdmobInterstetialID { get { return PlayerPrefs.GetString("AdmobInterstitials"); } }
	public string HeyzappID { get { return PlayerPrefs.GetString("Heyzap"); } }
	public string UnityAds { get { return PlayerPrefs.GetString("Unity"); } }

	void Awake ()
	{
		Instance = this;
	}

	public void LogScreen(string screenName)
	{
		Debug.Log(screenName);
	}

	public void ShowRewardedVideoAds(string adname)
	{
		AllAds.instance.ShowRewardedVideoAds(adname);
	}

	public void PurchaseConsumable(string sku)
	{
		AndroidInAppPurchaseManager.Client.Purchase(sku);
	}

	public void StatusTextChange(string text)
	{
		status_txt.text = text;
	}
}
