/*
 * Confirms or refuses a purchase and is rebuilt each time it is enabled. With isPurchase set, it
 * asks yes or no. Otherwise it warns about missing gold and offers the store. A yes buys either
 * the active vehicle or the active color, depending on PurchasingType, and then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour {

	public bool isPurchase;
	// type of vehicle only , not for color
	public bool PurchasingType;
	public Text msg;
	public Text title;
	public GameObject noBtn;
	public GameObject yesBtn;
	public GameObject backBtn;

	public GameObject storeBtn;
	public GameObject storePop;

 	/// <summary>
 	/// OnEnable reruns the setup, so isPurchase must be set before the popup is activated.
 	/// </summary>
 	void OnEnable()
	{

		PopUpInit();
		print("isPurchasing " + isPurchase);
	}
	void PopUpInit()
	{
		if(isPurchase)
		{
			noBtn.SetActive(true);
			yesBtn.SetActive(true);
			backBtn.SetActive(false);

			storeBtn.SetActive(false);
			msg.text = "Are You Sure ?";
			title.text = "Confirmation";
		}
		else
		{
			noBtn.SetActive(false);
			yesBtn.SetActive(false);
			backBtn.SetActive(true);
			storeBtn.SetActive(true);
		    msg.text = "Not Enough Gold To Buy This \n Go To Store";
			title.text = "Warning";
		}
	}
	
	public void NoBtnClicked()
	{
		BackBtnClicked();
	}
	
	public void YesBtnClicked()
	{
		if(PurchasingType)
		{
		FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();
		}
		else
		{
			FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
		}
		BackBtnClicked();
	}
	
	public void BackBtnClicked()
	{
		// The popup is only deactivated, not destroyed, so it can be shown again.
		gameObject.SetActive(false);
	}

	public void StoreBtnClicked()
	{
		storePop.SetActive(true);
	}
}
