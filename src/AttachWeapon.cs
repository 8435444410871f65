using UnityEngine;

public class AttachWeapon : MonoBehaviour {

    public Transform attachPoint;
    public Transform Weapon;
	// Use this for initialization
	void Start () {


        // Parenting before copying position and rotation keeps the weapon following the attach
        // point from then on.
        Weapon.parent = attachPoint;
        Weapon.position = attachPoint.position;
        Weapon.rotation = attachPoint.rotation;
        
	}

	// Update is called once per frame
	void Update () {
	
	}
}
