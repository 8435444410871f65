/*
 * Sets up the gameplay scene in Awake. It picks the car material from the saved vehicle and color
 * choices, activates one level object from the mission mode and level number, and sets the skybox
 * and light color for the mode. Because this runs in Awake, currlevel is set before other scripts'
 * Start methods, such as the player's, read it. Each mode owns a block of ten entries in
 * LevelList.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	public Material[] CarColorList_1;
	public Material[] CarColorList_2;
	public Material[] CarColorList_3;

	public GameObject[] LevelList;
	public Level currlevel;

	int CarIndex=0;

	[HideInInspector]	public Material carColorGen;

	public Material [] skyList;
	public Color[] lightColorList;
	public Skybox mainCamSkybox;
	public Light directionalLight;

 	void OnEnable()
	{
		
	}
	// Use this for initialization
	void Awake()
	{
		CarEnable();
		CheckLevelToEnable();
		ChangeSkyBox();

	}

	private void ChangeSkyBox()
	{
		// Modes 1 to 3 use the sky and light at index mode minus 1, so each case does the same
		// thing. Any other mode keeps the scene's defaults.
		int selectedSkyIndex = UIController.SelectedMissionMode;
		
		switch(selectedSkyIndex)
		{
			case 1:
				mainCamSkybox.material = skyList[(selectedSkyIndex-1)];
				directionalLight.color = lightColorList[(selectedSkyIndex-1)];
			break;
			case 2:
				mainCamSkybox.material = skyList[(selectedSkyIndex-1)];
				directionalLight.color = lightColorList[(selectedSkyIndex-1)];
			break;
			case 3:
				mainCamSkybox.material = skyList[(selectedSkyIndex-1)];
				directionalLight.color = lightColorList[(selectedSkyIndex-1)];
			break;
			
		}
	}

	private void CarEnable()
	{
		CarIndex=PlayerPrefs.GetInt("SelectedVehicle",0);

	    this.CarColorChange();
	}

	public void CarColorChange()
	{
		int colorIndex=PlayerPrefs.GetInt ("SelectedVehicleColor",0);
		// Each of the three vehicles has its own material list indexed by the saved color. Other
		// vehicle indices leave carColorGen unchanged.
		if (CarIndex == 0) 
		{
			carColorGen=CarColorList_1[colorIndex];
		}
		else if(CarIndex==1)
		{
			carColorGen=CarColorList_2[colorIndex];
		}
		else if(CarIndex==2)
		{
			carColorGen=CarColorList_3[colorIndex];
		}
	}

	private void CheckLevelToEnable()
	{
		int levelToEnabled = 0;
		if(UIController.SelectedMissionMode == 1)
		{
			levelToEnabled = UIController.SelectedLevel;
		}
		else if(UIController.SelectedMissionMode == 2)
		{
			// Example: mode 2, level 3 gives 13, which activates LevelList[12].
			levelToEnabled = 10 + UIController.SelectedLevel ;
		}
		else if(UIController.SelectedMissionMode == 3)
		{
			levelToEnabled = 20 + UIController.SelectedLevel;
		}
		LevelList[levelToEnabled-1].SetActive(true);
		currlevel = LevelList[levelToEnabled-1].GetComponent<Level>();
		
	}
}
