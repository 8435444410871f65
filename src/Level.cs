/*
 * Holds the scene references for one level layout, such as tasks, cameras, soldiers, guns and the
 * stretcher scene, so other scripts can switch them on and off. Tasks are walked one at a time
 * through a counter starting at -1.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public int TotalNoTask;
	public GameObject[] TaskList;

	public GameObject FinalDestinationPanel;
	public GameObject FinalDestinationLast;
	public GameObject Soldier_IN;
	public GameObject Camera_IstPoint;
	public GameObject Camera_LastPoint;
	public GameObject Soldier_Out;

	public GameObject[] ArmyManAsset;

	public UIManager ui_manager;
	public GameObject initialCivilian;
	public GameObject firstPoint;

	public GameObject lastPoint;
	public GameObject playerStartingPosition;
	bool onlyOnce;

	public GameObject groundedGun;
	public GameObject playerGun;

	public GameObject injuredScene;
	public GameObject stretchreObj;

	public float time=100f;

	public Animator firstCameraAnim;
	/// <summary>
	/// Starting at -1 lets the first AssignNextTask call show TaskList[0].
	/// </summary>
	int localActiveTaskNo = -1;
	// Use this for initialization
	void Start () 
	{
		
}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void AssignNextTask()
	{
		// Once the counter reaches TotalNoTask, further calls change nothing.
		localActiveTaskNo++;
		if(localActiveTaskNo < TotalNoTask)
		{
		    TaskList[localActiveTaskNo].SetActive(true);
		// Hides all tasks, then re-activates the current one, so exactly one task stays visible.
		DisableAllTask();
		    TaskList[localActiveTaskNo].SetActive(true);
		}
	}

	public void DisableAllTask()
	{
		for(int i = 0;i<TaskList.Length;i++)
		{
			TaskList[i].SetActive(false);
		}

	}
	/// <summary>
	/// Swaps the gun on the ground for the gun in the player's hand and closes the first task and
	/// its civilian.
	/// </summary>
	public void AttachGun()
	{
		groundedGun.SetActive(false);
		playerGun.SetActive(true);
		TaskList[0].SetActive(false);
		initialCivilian.SetActive(false);
	}

	public void EnableWalkingStretchre()
	{
		stretchreObj.SetActive(true);
		injuredScene.SetActive(false);
	}
	public void EnableSecondOfFirstAnim()
	{
		firstCameraAnim.SetBool("startSecond",true);
	}
}
