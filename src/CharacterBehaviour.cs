/*
 * Turns on the "Walking" bool of this object's Animator, and nothing here turns it off.
 */
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour {

	public void _Walking()
	{
		GetComponent<Animator>().SetBool("Walking", true);
	}
}
