using UnityEngine;

/// <summary>
/// A mini game target. A bullet entering it scores, hides it and frees its slot for the next wave.
/// </summary>
public class TargetHandling : MonoBehaviour {

	public int score = 10;
	private int positionIndex, objIndex;

	public void ReStart(int positionIndex, int objIndex)
	{
		this.positionIndex = positionIndex;
		this.objIndex = objIndex;
		gameObject.SetActive(true);
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.CompareTag("Bullet"))
		{
			WaveHandling waveHandling = FindObjectOfType<WaveHandling>();
			waveHandling.GotScore(score);
			// Hidden before the slot is freed, as the next wave may show this target again.
			gameObject.SetActive(false);
			waveHandling.MakeSlotFree(positionIndex, objIndex);
		}
	}
}
