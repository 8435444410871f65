/*
 * Orbits this object around center about axis, keeping it at radius distance from center.
 */
using UnityEngine;

public class CamRotation : MonoBehaviour {
	GameObject cube;
	public Transform center;
	public Vector3 axis = Vector3.up;
	public Vector3 desiredPosition;
	public float radius = 2.0f;
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80.0f;
	
	void Start() {
		cube = center.gameObject;
		center = cube.transform;
		// Snaps the starting position onto the sphere of radius around center, keeping its
		// direction from center.
		transform.position = (transform.position - center.position).normalized * radius + center.position;                                                                  
	}
	
	void Update() {
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		// Eases back toward that radius at radiusSpeed units per second to correct drift.
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
	}
}
