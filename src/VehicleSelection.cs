using UnityEngine;

/// <summary>
/// The vehicle shop. The active vehicle and colour are the ones on show; buying one takes its price
/// from the gold, marks it owned and selects it for LevelManager.
/// </summary>
public class VehicleSelection : MonoBehaviour {

	public GameObject carsPanel;
	public PurchasingPopUp purchasingPopUp;
	public int activeVehicle;
	public int activeColor;
	public int[] vehiclePrices;
	public int[] colorPrices;

	/// <summary>
	/// The shop's buy button: true buys the vehicle, false the colour. One already owned (vehicle 0 and
	/// colour 0 are free) is selected without charging.
	/// </summary>
	public void BuyPressed(bool isVehicle)
	{
		if(isVehicle && (activeVehicle == 0 || PlayerPrefs.GetInt("VehicleOwned" + activeVehicle) == 1))
		{
			PlayerPrefs.SetInt("SelectedVehicle", activeVehicle);
			return;
		}
		if(!isVehicle && (activeColor == 0 || PlayerPrefs.GetInt("Vehicle" + activeVehicle + "ColorOwned" + activeColor) == 1))
		{
			PlayerPrefs.SetInt("SelectedVehicleColor", activeColor);
			return;
		}
		int price = isVehicle ? vehiclePrices[activeVehicle] : colorPrices[activeColor];
		purchasingPopUp.PurchasingType = isVehicle;
		purchasingPopUp.isPurchase = Constants.GetTotalCash() >= price;
		purchasingPopUp.gameObject.SetActive(true);
	}

	public void PurchaseActiveVehicle()
	{
		Constants.SetTotalCash(-vehiclePrices[activeVehicle]);
		PlayerPrefs.SetInt("VehicleOwned" + activeVehicle, 1);
		PlayerPrefs.SetInt("SelectedVehicle", activeVehicle);
	}

	public void PurchaseActiveColor()
	{
		Constants.SetTotalCash(-colorPrices[activeColor]);
		PlayerPrefs.SetInt("Vehicle" + activeVehicle + "ColorOwned" + activeColor, 1);
		PlayerPrefs.SetInt("SelectedVehicleColor", activeColor);
	}
}
