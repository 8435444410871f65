/*
 * Holds one flag, isEndingPoint, for other components to set or read.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour {

	public bool isEndingPoint;
}
