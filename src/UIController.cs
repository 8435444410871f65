using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu: the chosen mission mode and level, and the stars of the level being played.
/// </summary>
public class UIController : MonoBehaviour {

	public static int SelectedMissionMode;
	public static int SelectedLevel;
	public static int LevelStar;

	public Text totalCash_txt;

	public void UpdateTotalCashUI()
	{
		totalCash_txt.text = "" + Constants.GetTotalCash();
	}

	public void MissionModeSelected(int mode)
	{
		SelectedMissionMode = mode;
	}

	/// <summary>
	/// A locked level does nothing; an unlocked one is played.
	/// </summary>
	public void LevelSelected(int level)
	{
		if(level > LevelSelection.GetTotalUnlockLevels())
			return;
		SelectedLevel = level;
		Application.LoadLevel("GamePlay");
	}
}
