using UnityEngine;

/// <summary>
/// The saved gold and score totals. Amounts are added: a reward passes a positive amount and a
/// price a negative one.
/// </summary>
public static class Constants {

	public static void SetTotalCash(int amount)
	{
		PlayerPrefs.SetInt("TotalCash", GetTotalCash() + amount);
	}

	public static int GetTotalCash()
	{
		return PlayerPrefs.GetInt("TotalCash", 0);
	}

	public static void SetTotalScore(int amount)
	{
		PlayerPrefs.SetInt("TotalScore", GetTotalScore() + amount);
	}

	public static int GetTotalScore()
	{
		return PlayerPrefs.GetInt("TotalScore", 0);
	}
}
