/*
 * Drives the player through a level's pickup-and-deliver flow using trigger contacts and timed
 * Invoke calls. The arrow pointer always faces the current target. Entering the yellow ring starts
 * a scripted cutscene of fades and cameras that loads the soldier and points the arrow at the
 * final destination. Reaching the destination, or calling Final_Call, runs the end sequence and
 * queues the level-complete popup. Rings and stars update UIManager and UIController counters,
 * which the level-complete screen turns into bonuses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour {
	public UIManager ui_manager;
	SoundController soundController;
	LevelManager levelManager;

	public GameObject starParticlesEffect;

	CharacterBehaviour charactercontrol;
	public Image progressbarchild;
	public GameObject progressbarparent;

	bool isprogressbarstart;

	ScreenFaderSB screenFader;
	int followCounter;

	bool isParkingStart = false;
	private bool Movementchk;
	private bool Movementchk2;

	public GameObject target;
	public GameObject arrowPointer;

	
	bool onlyOnce=false;

	private FlyingPlayerController flyingController;

	public bool isChangePlayerPosition;

	public GameObject gamePlayCamera;
	// Use this for initialization
	void Start () 
	{
		followCounter = 0;
		levelManager = FindObjectOfType<LevelManager>();
		soundController = FindObjectOfType<SoundController>();
		screenFader = FindObjectOfType<ScreenFaderSB>();
		// The first target is the yellow ring under task 0 of the level that LevelManager
		// activated in Awake.
		target = levelManager.currlevel.TaskList[0].transform.FindChild("YellowRing_Paint").gameObject;
		if(isChangePlayerPosition)
		{
			transform.parent.transform.position = levelManager.currlevel.playerStartingPosition.transform.position;
		}
		 flyingController=GetComponent<FlyingPlayerController>();
	}
	
	void LateUpdate () 
	{
		if(target!=null)
		{
			arrowPointer.transform.LookAt(target.transform);
		}

	    else if(target==null)
		{
			target=levelManager.currlevel.FinalDestinationPanel;
		}

		if(isprogressbarstart)
		{
			progressbarchild.fillAmount += 0.01F;
			if(progressbarchild.fillAmount>=1)
			{
			   if(onlyOnce)
					return;
			    isprogressbarstart=false;
				isParkingStart = true;
				ui_manager.TaskTimerShow(); 
				Invoke("delayyfader_in",1);
			    followCounter=1;
				onlyOnce=true;
				target=null;
			}
		}


	}

	void OnCollisionEnter(Collision coll)
	{
	

	}

	private void DelayResetCam()
	{
		
	}

	void SoundRemoveDelay()
	{
		AudioListener.pause = true;
		AudioListener.volume=0;
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.name.Equals("YellowRing_Paint"))
		{ 
			isprogressbarstart=false;
			isParkingStart = true;
			ui_manager.TaskTimerShow(); 
			Invoke("delayyfader_in",1);
			followCounter=1;
			onlyOnce=true;
			target=null;
			Destroy(coll.gameObject,0.2f);
			progressbarparent.SetActive (false);
			// Called after the ring is handled. The ring object itself is destroyed 0.2 s later.
			flyingController.ForFirstPoint();
		}

		if(coll.gameObject.CompareTag("MiniGameIndicator"))
		{
			ui_manager.EnableConformationPanelForMiniGame(true);
		}
		if(coll.gameObject.tag.Equals("FinalDestination"))
		{
			// End timeline: fade in at 1 s, last camera and soldier at 1.5 s, fade out at 2 s,
			// popup at 7 s, and all audio paused at 8 s.
			ui_manager.DelayPopUpShow ("LevelComplete",7);
			
			Invoke("DDelay",1.5f);
			Invoke("FadeinDelay",1);

			Invoke("SoundRemoveDelay",8f);
			// Making the body kinematic stops physics from moving the player during the end
			// sequence.
			this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
			coll.gameObject.SetActive(false);

			arrowPointer.SetActive(false);
			// Levels 5 and 6 also show the last final-destination object.
			if(UIController.SelectedLevel==5)
			{
				levelManager.currlevel.FinalDestinationLast.SetActive(true);
			}
			else if(UIController.SelectedLevel==6)
			{
				levelManager.currlevel.FinalDestinationLast.SetActive(true);
				
			}
			flyingController.StopPlayerGameIsOver(false);
		}
		if(coll.gameObject.name.Equals("Circle"))
		{
			ScreenFaderSB.SF_Instance.FadeIn();
			Invoke("Delay_second",1.5f);
			this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
			Destroy(coll.gameObject);
			levelManager.currlevel.FinalDestinationLast.SetActive(true);
			if(soundController!=null)
			{
				soundController.GreenRingSoundPlay();
			}
		}
		if(coll.gameObject.tag.Equals("GreenPointer"))
		{
			// Each green ring adds one to the counter that LevelCompleteUI pays at 5 points per
			// ring.
			UIManager.RingCrossingCounter ++;
			Destroy(coll.gameObject);
			if(soundController!=null)
			{
				soundController.GreenRingSoundPlay();
			}
		}
		if(coll.gameObject.tag.Equals("Star"))
		{
			GameObject particle = Instantiate(starParticlesEffect);
			particle.transform.position = coll.gameObject.transform.position;
			// The star's parent is destroyed, so the whole star object goes and cannot be hit
			// twice.
			Destroy(coll.gameObject.transform.parent.gameObject);
			print ("star collide");
			if(soundController!=null)
			{
				soundController.StarsSoundPlay();
			}
			// Collected stars add to the same LevelStar count that a death-free finish increments.
			UIController.LevelStar++;
			UIManager.isStarCollect = true;
		}
		if( coll.CompareTag("Rocks"))
		{
			ui_manager.Decreasehealth(5, true);
		}

		if(coll.CompareTag("Mud"))
		{
			ui_manager.EnableMudEffect(true);
		}

	}
	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.name.Equals("YellowRing_Paint"))
		{ 
			progressbarparent.SetActive (false);
			progressbarchild.fillAmount =0;
			// CancelInvoke without a name cancels every pending Invoke on this component, so it
			// runs only before the pickup has started; once it has, leaving the ring keeps it.
			if(!onlyOnce)
				CancelInvoke();
		}

		if(coll.gameObject.CompareTag("MiniGameIndicator"))
		{
			ui_manager.EnableConformationPanelForMiniGame(false);
		}

		// Any trigger exit, not only the ring's, stops the progress flag.
		isprogressbarstart=false;

		if(coll.CompareTag("Mud"))
		{
			ui_manager.EnableMudEffect(false);
		}
	}
	
	void OnTriggerStay(Collider coll)
	{
		if(coll.CompareTag("Mud"))
		{
			
			// Mud drains 0.05 health on every physics step the player stays inside it. Rocks take
			// 5 once per entry.
			ui_manager.Decreasehealth(0.05f, false);
		}
	}

	private void Delay_1stpoint()
	{
		ui_manager.UIGameTotalTask();
		ui_manager.TaskDesciptionPanel(1);
	}

	private void Delay_second()
	{
		Invoke("FadeoutDelay",1);		
		ui_manager.VehicleControlsPanel.SetActive(false);

		for (int i=0; i<levelManager.currlevel.ArmyManAsset.Length; i++)
		{
			levelManager.currlevel.ArmyManAsset[i].gameObject.SetActive(true);
		}

	}


	private void Delaystopcustomer()
	{
	    levelManager.currlevel.Soldier_IN.SetActive(false);
		levelManager.currlevel.Camera_IstPoint.SetActive(false);
		gamePlayCamera.SetActive(true);
		CancelInvoke("Delaystopcustomer");
		levelManager.currlevel.FinalDestinationPanel.SetActive(true);
		// Control returns here: the cutscene objects are hidden, the gameplay camera is back, and
		// the destination panel and flying button are shown.
		ui_manager.EnableFlyingButton();

	}

	private void delayyfader_in()
	{
		ScreenFaderSB.SF_Instance.FadeIn();
		levelManager.currlevel.Camera_IstPoint.SetActive(true);
		levelManager.currlevel.Soldier_IN.SetActive(true);
		gamePlayCamera.SetActive(false);
		Invoke("FadeoutDelay",1);	
		StartCoroutine("ShowSecondAnimation", 5.5f);
		// From this point the arrow points at the panel's first child instead of the panel.
		target=levelManager.currlevel.FinalDestinationPanel.transform.GetChild(0).gameObject;
	}

	IEnumerator ShowSecondAnimation(float sec)
	{
		if(flyingController!=null)
		{
			flyingController.EnableJoyStick(false);
		}
		// Waits, in order: 5.5 s, 0.75 s, 0.5 s, 3 s and 1 s. The joystick stays disabled for the
		// whole sequence.
		yield return new WaitForSeconds (sec);
		ScreenFaderSB.SF_Instance.FadeIn();
		yield return new WaitForSeconds (0.75f);
		// Triggers the second part of the first camera animation while the screen is faded in.
		levelManager.currlevel.EnableSecondOfFirstAnim();
		yield return new WaitForSeconds (0.5f);
		ScreenFaderSB.SF_Instance.FadeOut();
		levelManager.currlevel.EnableWalkingStretchre();
		yield return new WaitForSeconds (3f);
		ScreenFaderSB.SF_Instance.FadeIn();
		yield return new WaitForSeconds (1f);
		ScreenFaderSB.SF_Instance.FadeOut();
		Delaystopcustomer();
		if(flyingController!=null)
		{
			flyingController.EnableJoyStick(true);
			// The player is switched to carrying the soldier only after the cutscene ends.
			flyingController.ChangePlayerToCarrying();
			flyingController.EnableInHandPlayer(true);
		}

	}

	private void DDelay()
	{
		levelManager.currlevel.Soldier_Out.SetActive(true);
		levelManager.currlevel.Camera_LastPoint.SetActive(true);
		
		flyingController.StopPlayerGameIsOver(true);
		Invoke("FadeoutDelay",0.5f);
	}

	private void FadeoutDelay()
	{ 
       ScreenFaderSB.SF_Instance.FadeOut();
    }


   private void FadeinDelay()
	{ 
       ScreenFaderSB.SF_Instance.FadeIn();
    }


	public void HurdlesDelay()
	{
		ui_manager = FindObjectOfType<UIManager>();
		ui_manager.VideoPopUpDelay();
		// Shows the crash state and hides the vehicles button. Audio is muted 3 s later.
		ui_manager.crashedImg.SetActive(true);
		ui_manager.vehiclesBtn.SetActive(false);
		if(soundController!=null)
		{
			soundController.CarCrashSoundPlay();
			soundController.CrashSound();
		}
		Invoke("SoundRemoveDelay",3);
	}

	public void Final_Call()
	{
		// Same end timeline as reaching the destination trigger, without level-specific objects or
		// stopping the flying controller.
		ui_manager.DelayPopUpShow ("LevelComplete",7);		
		Invoke("DDelay",1.5f);
		Invoke("FadeinDelay",1);
		Invoke("SoundRemoveDelay",8f);
		this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
				
		arrowPointer.SetActive(false);	
	}

}
