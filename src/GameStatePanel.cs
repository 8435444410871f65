/*
 * Runs a per-level bonus reward. On start it picks the first lucky level, at or after the selected
 * level, whose claimed flag in PlayerPrefs is still 0, and shows that level number. On a
 * level-clear screen for exactly that level it unlocks the bonus button. Opening the reward panel
 * gives a random prize. Closing it marks the lucky level as claimed and moves on to the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatePanel : MonoBehaviour {

	public GameObject ref_HandPointing;
	public AudioClip CoinSound;
	/// <summary>
	/// Lucky levels must be in ascending order for the first-match search to find the nearest
	/// upcoming one.
	/// </summary>
	public int[] luckyLevels;  
	private int selectedLevel;
	private int levelStatus;
	private int currentLuckyLevel;
	public Text ref_BonusText;
	public Text ref_bonusMsg;
	public Button ref_Bonus_btn;
	public GameObject ref_congratsPanel;
	public Image ref_Locker;
	public Image ref_inventory;
	public Sprite[] ref_inventorySprites;
	int luckyNo;
	/// <summary>
	/// Index into luckyLevels. It also keys the PlayerPrefs flag "luckyLevelStatus" plus this
	/// index.
	/// </summary>
	private int luckyIndex;
	public bool isLevelClearState;


	private SoundController soundController;

	void setLuckyLevelStatus()
	{
		selectedLevel=UIController.SelectedLevel;
		for(int i=0;i<luckyLevels.Length;i++)
		{ 	levelStatus=PlayerPrefs.GetInt("luckyLevelStatus"+i,0);
			if(selectedLevel <= luckyLevels[i] && levelStatus == 0)
			{	luckyIndex = i;
				currentLuckyLevel=luckyLevels[i];
				ref_BonusText.text="on Level: "+currentLuckyLevel;
				updateBonusStatus();
				return;
			} 
		}
	}

	void updateBonusStatus()
	{if(isLevelClearState == false)
            return;
	// The button opens only when the player is on the lucky level itself, not a later one.
	if(selectedLevel == luckyLevels[luckyIndex])
	{
		ref_Bonus_btn.interactable = true;
		if(ref_HandPointing != null)
		ref_HandPointing.SetActive(true);
		if(ref_Locker!=null)
		ref_Locker.enabled = false;
		}
	}
	void Start () {
		setLuckyLevelStatus();
		soundController = FindObjectOfType<SoundController>();
	}
	
	public void openStore()
	{
	}

	public void showRewardPOP()
	{
		// Random.Range with int arguments excludes the upper bound, so luckyNo runs from 1 to the
		// number of sprites.
		luckyNo = Random.Range(1, ref_inventorySprites.Length + 1);
		Debug.Log("HELLO " + luckyNo);
		ref_inventory.GetComponent<Image>().sprite = ref_inventorySprites[luckyNo - 1];
		if(luckyNo == 1)
		{
			ref_bonusMsg.text = "You have been awarded with 100 Gold";
			Constants.SetTotalCash(100);
		}
		else if(luckyNo == 2)
		{
			ref_bonusMsg.text = "You have been awarded with 150 Gold";
			Constants.SetTotalCash(150);
		}
		else if(luckyNo == 3)
		{
			ref_bonusMsg.text = "You have been awarded with 200 Gold";
			Constants.SetTotalCash(200);
		}
		ref_congratsPanel.SetActive(true);
	}
	
	public void disableCongratsPanel()
	{  	PlayerPrefs.SetInt("luckyLevelStatus"+luckyIndex,1);
		luckyIndex++;
		// After the last lucky level, the index stays clamped on it instead of running off the
		// array.
		if(luckyIndex >= luckyLevels.Length)
		{luckyIndex = luckyLevels.Length-1;} 
		currentLuckyLevel=luckyLevels[luckyIndex];
		ref_BonusText.text="On Level: "+currentLuckyLevel;
		ref_Bonus_btn.interactable = false;
		ref_congratsPanel.SetActive(false);
		if(ref_HandPointing != null)
		ref_HandPointing.SetActive(false);
		if(ref_Locker!=null)
		ref_Locker.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void bonusClick()
	{
		if(soundController!=null)
		{
			soundController.ButtonSoundPlay();
		}
		ref_congratsPanel.SetActive(true);

	}
}
