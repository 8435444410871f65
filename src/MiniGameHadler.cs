using UnityEngine;

public class MiniGameHadler : MonoBehaviour {

    public GameObject miniGameShooting;

    public UIManager uiManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DisableMiniGame()
    {

        miniGameShooting.SetActive(false);
    }

    /// <summary>
    /// Enabling also turns the firing buttons on; disabling leaves them as they are.
    /// </summary>
    public void EnableMiniGame()
    {

        miniGameShooting.SetActive(true);
        uiManager.FiringButtons(true);
    }


}
