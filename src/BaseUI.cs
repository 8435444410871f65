using UnityEngine;

public class BaseUI : MonoBehaviour {

	public void Home()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
}
