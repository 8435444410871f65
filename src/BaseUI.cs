/*
 * Returns to the main menu by loading the scene named "MainMenu".
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

	public void Home()
	{
		Application.LoadLevel("MainMenu");
	}
}
