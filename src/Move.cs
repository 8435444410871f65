/*
 * Moves this object along its own forward direction at Speed units per second.
 */
using UnityEngine;

public class Move : MonoBehaviour 
{
    public float Speed;

	void Start ()
    {
	
	}
	
	void Update ()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * Speed);

    }
}
