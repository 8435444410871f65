/*
 * Scores a finished level. When shown, it logs the screen and adds one energy point if energy is
 * below 10. On start it awards a star for a run with no death, unlocks levels and stores the
 * level's best star count. It then fills the bonus labels and adds the total to the saved score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI {

	public Text levelBonus_lbl;
	public Text starCollectBonus_lbl;
	public Text ringBonus_lbl;
	public Text totalBonus_lbl;
	private int levelBonus;
	private int starBonus;
	private int ringBonus;
	private int totalBonus;
	public GameObject doubleBonusBtn;
	public AudioClip scoreCounter_Clip;

   	void OnEnable()
	{
		if (IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.LogScreen("LevelComplete Screen : Mission Mode : " + UIController.SelectedMissionMode + "Selected Level : "+UIController.SelectedLevel);
		}	
		if(PlayerPrefs.GetFloat("Energy")<10)
		{
			// Example: energy 9 becomes 10, and the next completion adds nothing more.
			PlayerPrefs.SetFloat("Energy",PlayerPrefs.GetFloat("Energy")+ 1);
		}			
	}

	// Use this for initialization
	void Start () 
	{	
		if(!UIManager.isPlayerDieOnce)
		 UIController.LevelStar ++;
		
		LevelSelection.SetTotalUnlockLevels();
		// The stored star count is only raised, never lowered by a worse run.
		if(LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
		{
			LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
		}
		
		UpdateUI();
	}

	private void UpdateUI()
	{
		levelBonus = 100;		
		if(UIManager.isStarCollect)
		{
			starBonus = 50;
		}
		else
		{
			starBonus = 0;
		}
		// Example: 4 rings plus a collected star gives 100 + 50 + 20 = 170 total.
		ringBonus = UIManager.RingCrossingCounter * 5;
		totalBonus = levelBonus + starBonus + ringBonus;
		levelBonus_lbl.text = "" + levelBonus;
		starCollectBonus_lbl.text = "" + starBonus;
		ringBonus_lbl.text = "" + ringBonus;
		totalBonus_lbl.text = "" + totalBonus;
		Constants.SetTotalScore(totalBonus);
	}
	
	public void NextPressed()
	{
		Time.timeScale=1;
		Home();
	}
}
