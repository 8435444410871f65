/*
 * Drives the GamePlay screen. Most methods show or hide one linked object. Start resets the static
 * per-level flags and counters, including UIController.LevelStar. Damage goes through
 * Decreasehealth: the first time health reaches zero, it sets a one-time flag and hands the crash
 * to PlayerController.HurdlesDelay. Popups appear after delays: named ones through a coroutine,
 * and the crash video popup through Invoke, which then stops game time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The GamePlay screen: its panels, buttons and popups, the health bar (full at 100) and the
/// level's counters, which start afresh with each level.
/// </summary>
public class UIManager : MonoBehaviour {

	/// <summary>
	/// These are static, so they outlive a scene; Start clears them for each new level.
	/// </summary>
	public static bool isPlayerDieOnce;
	public static bool isStarCollect;
	public static int RingCrossingCounter;

	public GameObject crashedImg;
	public GameObject vehiclesBtn;
	public GameObject VehicleControlsPanel;
	public GameObject controlButtons;
	public GameObject jumpBtn;
	public GameObject firingBtns;
	public GameObject miniGamePopUp;
	public GameObject miniGameConformationPanel;
	public GameObject mudEffect;
	public GameObject taskTimer;
	public GameObject flyingBtn;
	public GameObject[] taskDescriptionPanels;
	// Found by name in DelayPopUpShow, such as "LevelComplete" and "GameOver".
	public GameObject[] popUps;
	// The GenericPopUp prefab shown after a crash.
	public GameObject videoPopUp;

	public Text shootingScore_txt;
	public Text totalTask_txt;
	public Image healthBar;

	private float health = 100;
	private int shootingScore;

	void Start ()
	{
		isPlayerDieOnce = false;
		isStarCollect = false;
		RingCrossingCounter = 0;
		UIController.LevelStar = 0;
	}

	public void EnableControlButtons(bool enable)
	{
		controlButtons.SetActive(enable);
	}

	public void EnableJumpButton(bool enable)
	{
		jumpBtn.SetActive(enable);
	}

	public void FiringButtons(bool enable)
	{
		firingBtns.SetActive(enable);
	}

	public void EnableMiniGamePopUp(bool enable)
	{
		miniGamePopUp.SetActive(enable);
	}

	public void EnableConformationPanelForMiniGame(bool enable)
	{
		miniGameConformationPanel.SetActive(enable);
	}

	public void EnableMudEffect(bool enable)
	{
		mudEffect.SetActive(enable);
	}

	public void TaskTimerShow()
	{
		taskTimer.SetActive(true);
	}

	public void EnableFlyingButton()
	{
		flyingBtn.SetActive(true);
	}

	public void ShootingScore(int score)
	{
		shootingScore += score;
		shootingScore_txt.text = "" + shootingScore;
	}

	public void UIGameTotalTask()
	{
		totalTask_txt.text = "" + FindObjectOfType<LevelManager>().currlevel.TotalNoTask;
	}

	public void TaskDesciptionPanel(int taskNo)
	{
		// taskNo starts at 1: task 1 opens panel 0.
		taskDescriptionPanels[taskNo - 1].SetActive(true);
	}

	public void DelayPopUpShow(string popUpName, float delay)
	{
		StartCoroutine(ShowPopUp(popUpName, delay));
	}

	IEnumerator ShowPopUp(string popUpName, float delay)
	{
		yield return new WaitForSeconds(delay);
		// Every popup with a matching name is shown; an unknown name shows nothing. The delay
		// counts scaled time, so it stalls while Time.timeScale is 0.
		foreach(GameObject popUp in popUps)
		{
			if(popUp.name == popUpName)
				popUp.SetActive(true);
		}
	}

	/// <summary>
	/// Once health reaches 0 the player has crashed, and later damage does nothing.
	/// </summary>
	public void Decreasehealth(float amount, bool isHit)
	{
		if(isPlayerDieOnce)
			return;
		// Health can drop below zero: at 20, a hit of 30 leaves -10 and a fill of -0.1, and the
		// crash is still triggered only once.
		health -= amount;
		healthBar.fillAmount = health / 100;
		SoundController soundController = FindObjectOfType<SoundController>();
		if(isHit && soundController != null)
		{
			soundController.CrashSound();
		}
		if(health <= 0)
		{
			// Set before HurdlesDelay is called, so any damage after that returns early and
			// HurdlesDelay runs once.
			isPlayerDieOnce = true;
			FindObjectOfType<PlayerController>().HurdlesDelay();
		}
	}

	public void VideoPopUpDelay()
	{
		Invoke("ShowVideoPopUp", 1f);
	}

	void ShowVideoPopUp()
	{
		GameObject popUp = Instantiate(videoPopUp);
		// The copy is attached to the object named "Canvas" and keeps its local layout, because
		// worldPositionStays is false.
		popUp.transform.SetParent(GameObject.Find("Canvas").transform, false);
		GenericPopUp genericPopUp = popUp.GetComponent<GenericPopUp>();
		genericPopUp.backBtn.SetActive(true);
		genericPopUp.InitPopUp("Crashed", "Watch a video to continue the mission.", "Continue");
		// This stops scaled time, so Invoke calls and WaitForSeconds delays stop until something
		// restores the time scale.
		Time.timeScale = 0;
	}
}
