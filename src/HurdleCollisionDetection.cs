using UnityEngine;

/// <summary>
/// Shows the jump button while this trigger overlaps a HurdlesCustom collider and hides it on exit.
/// </summary>
public class HurdleCollisionDetection : MonoBehaviour {

    public UIManager ui_manager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("HurdlesCustom")){

            ui_manager.EnableJumpButton(true);
		}

	}

    private void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("HurdlesCustom"))
        {

            ui_manager.EnableJumpButton(false);
        }

    }





}
