using UnityEngine;

/// <summary>
/// Plays the intro only on first launch, marked by the PlayerFirstTime key; later launches switch
/// straight to gameplay.
/// </summary>
public class StartingAnimationHandling : MonoBehaviour {

    public GameObject[] scenes;
    public GameObject[] solidersToDestroy;
    public GameObject[] solidersGuns;

    public Animator cameraAnimator;

    public GameObject oldScene;
    public GameObject rocketinScene2;
    public GameObject explosionBig;

    public AudioClip[] enemyDieSound;

    public UIManager uiManager;

    public GameObject GamePlayCamera;
    public AudioSource initialInjuredSolider;


    public GameObject firstSolider;
    public GameObject stretcherSoliders;

    public GameObject walkingStaratcherSolider;
    public GameObject insideTantSolider;
    public GameObject outerSolider;


    void OnEnable()
    {
        
        // The key's value is never read, only whether it exists, so 0 still means played.
        if (!PlayerPrefs.HasKey("PlayerFirstTime"))
        {
            PlayerPrefs.SetInt("PlayerFirstTime", 0);
            oldScene.SetActive(false);
            uiManager.EnableControlButtons(false);
            GamePlayCamera.SetActive(false);
            initialInjuredSolider.enabled = false;

        }
        else
        {
            // Deactivating here stops the intro object at once, so animation events on it do not
            // run on later launches.
            this.gameObject.SetActive(false);
            oldScene.SetActive(true);
            GamePlayCamera.SetActive(true);
            initialInjuredSolider.enabled = true;
        }

        Debug.Log(" start time is : " + Time.time);
       
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Scenes play in order: index n hides scene n-1 and shows scene n, and sets camera bool
    /// "scene"+n, which the camera Animator must define. Index 0 hides nothing.
    /// </summary>
    public void OpenNextScene(int index)
    {
        if (index != 0)
        {
            scenes[index - 1].SetActive(false);
        }
        scenes[index].SetActive(true);
        cameraAnimator.SetBool("scene" + index, true);
    }

    public void BlastPlayers()
    {
        explosionBig.SetActive(true);
        rocketinScene2.SetActive(false);

        // Each soldier needs hoMove, Rigidbody and Animator components; a missing one throws and
        // skips the soldiers after it.
        for (int i = 0; i < solidersToDestroy.Length; i++)
        {
            // The path mover is stopped first so it does not fight the physics impulse applied
            // next.
            solidersToDestroy[i].GetComponent<hoMove>().Stop();
            solidersToDestroy[i].GetComponent<Rigidbody>().useGravity = true;


            solidersToDestroy[i].GetComponent<Rigidbody>().AddForce(new Vector3(0.5f, 5f, 0.5f), ForceMode.Impulse);
            solidersToDestroy[i].GetComponent<Rigidbody>().AddTorque(new Vector3(0.5f, 2f, 0.5f), ForceMode.Impulse);

            solidersToDestroy[i].GetComponent<Animator>().SetTrigger("die");

        }

        for (int i = 0; i < solidersGuns.Length; i++)
        {
            // Guns are unparented before getting a Rigidbody so they fly free of the soldier's
            // transform.
            solidersGuns[i].transform.parent = null;
            solidersGuns[i].AddComponent<Rigidbody>();
            solidersGuns[i].GetComponent<Rigidbody>().AddForce(new Vector3(2.5f, 5.5f, 2.5f), ForceMode.Impulse);
            solidersGuns[i].GetComponent<Rigidbody>().AddTorque(new Vector3(1.5f, 2.5f, 1.5f), ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Index 0 swaps in the stretcher bearers and 1 the walking stretcher; any other index does
    /// nothing.
    /// </summary>
    public void Scene4Events(int index)
    {
        if(index==0)
        {
            firstSolider.SetActive(false);
            stretcherSoliders.SetActive(true);
        }else if(index==1)
        {
            stretcherSoliders.SetActive(false);
            walkingStaratcherSolider.SetActive(true);
        }
    }

    public void Scene5Events()
    {
        outerSolider.SetActive(false);
        insideTantSolider.SetActive(true);
    }


    public void EndAnim()
    {
        uiManager.EnableControlButtons(true);
        oldScene.SetActive(true);
        this.gameObject.SetActive(false);


        for (int i = 0; i < solidersGuns.Length; i++)
        {
            // The 0.5 s delay lets guns stay briefly visible after the intro ends.
            Destroy(solidersGuns[i], 0.5f);
        }


        GamePlayCamera.SetActive(true);
        initialInjuredSolider.enabled = true;
        ScreenFaderSB.SF_Instance.FadeOut();

        Debug.Log(" end time is : " + Time.time);

    }
}
