using UnityEngine;

/// <summary>
/// Unlocked levels and stars per mission mode, 10 levels a mode; level 1 of each mode is always
/// open.
/// </summary>
public static class LevelSelection {

	public static int GetTotalUnlockLevels()
	{
		return PlayerPrefs.GetInt("UnlockedLevels_Mode" + UIController.SelectedMissionMode, 1);
	}

	public static void SetTotalUnlockLevels()
	{
		if(UIController.SelectedLevel < 10 && GetTotalUnlockLevels() <= UIController.SelectedLevel)
		{
			PlayerPrefs.SetInt("UnlockedLevels_Mode" + UIController.SelectedMissionMode, UIController.SelectedLevel + 1);
		}
	}

	public static int GetTotalStarsInEachLevel(int level)
	{
		return PlayerPrefs.GetInt("Stars_Mode" + UIController.SelectedMissionMode + "_Level" + level, 0);
	}

	public static void SetTotalStarsInEachLevel(int stars)
	{
		PlayerPrefs.SetInt("Stars_Mode" + UIController.SelectedMissionMode + "_Level" + UIController.SelectedLevel, stars);
	}
}
