/*
 * Places target objects at random spawn points in a mini game. The flag arrays mark each spawn
 * position and each target as in use (1) or free (0). Start sizes them and runs a first batch of
 * placement attempts. MakeSlotFree clears one pair and triggers another attempt, and a further
 * batch runs when the live count falls to ten or fewer.
 */
using UnityEngine;

public class WaveHandling : MonoBehaviour
{
	public GameObject[] spawningPositions;
	public int objectsInGame;
	public GameObject[] targetsObj;
	public int[] freeSlots, freeObjects;
	private int index, objIndex;
	public UIManager uiManager;
	public int initialwaveCount=5, waveObjectsCount=4;

	void OnEnable()
	{
		uiManager.EnableMiniGamePopUp(true);

		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.LogScreen("Mini Game Screen Started : Mission Mode : "+UIController.SelectedMissionMode +"Selected Level : "+UIController.SelectedLevel);
		}
	}

	void OnDisable(){}

	// Use this for initialization
	void Start ()
	{
		freeSlots = new int[spawningPositions.Length];
		freeObjects = new int[targetsObj.Length];

		if (freeSlots.Length > 0)
		{
			for (int i = 0; i < freeSlots.Length; i++)
			{
				freeSlots [i] = 0;
			}
		}
		GenerateInitialWave ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void GenerateInitialWave()
	{
		for (int i = 0; i < initialwaveCount; i++)
		{
			GenerateWave();
		}
	}

	public void GenerateNextWave()
	{
		objectsInGame--;
		GenerateWave ();

		if (objectsInGame <= 10)
		{
			GenerateInitialWave ();
			objectsInGame = 0;
		}
	}

	void GenerateWave()
	{
		index = Random.Range (0, spawningPositions.Length);
		objIndex = Random.Range (0, targetsObj.Length);

		// A pick whose slot or object is already taken is skipped, not retried, so a batch of five
		// attempts may place fewer than five targets.
		if (freeSlots [index] != 1 && freeObjects [objIndex] != 1)
		{
			freeSlots[index] = 1;
			freeObjects[objIndex] = 1;
			targetsObj[objIndex].transform.position = spawningPositions[index].transform.position;
			// Both indices are passed on; these are the values MakeSlotFree takes to clear the
			// same pair.
			targetsObj[objIndex].GetComponent<TargetHandling> ().ReStart (index, objIndex);
			objectsInGame ++;
		}
	}

	public void MakeSlotFree(int positionIndex, int objIndex)
	{
		freeSlots [positionIndex] = 0;
		freeObjects [objIndex] = 0;
		GenerateNextWave ();
	}

	public void GotScore(int score)
	{
		uiManager.ShootingScore (score);
	}
}
