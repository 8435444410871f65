using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved "Energy", which never goes above 10.
/// </summary>
public class EnergySystem : MonoBehaviour {

	public Text energy_txt;

	public void UpdateEnergy(float amount)
	{
		PlayerPrefs.SetFloat("Energy", Mathf.Min(PlayerPrefs.GetFloat("Energy") + amount, 10));
		energy_txt.text = "" + PlayerPrefs.GetFloat("Energy");
	}
}
