using UnityEngine;

/// <summary>
/// Plays the intro camera sequence once, tracked by VideoPlayCounter, through chained Invoke calls;
/// Skip_Button or GameStart cancels every pending step.
/// </summary>
public class Task_1: MonoBehaviour {

    // Objects for Cameras
    public GameObject Camera0;
    public GameObject Camera_Start;
    public GameObject Camera2;
    public GameObject Camera3;
    public GameObject cameralast;

    private ScreenFaderSB ScreenFader;
    private bool Movementchk;


    public Transform customer;
    public GameObject Taxi1;
    public GameObject Taxi2;
    public GameObject Femeale_EndPoint;


    public RuntimeAnimatorController Civilian;

    public GameObject Animation_Panel;
    public GameObject SkipBtn;
    public GameObject GamePlay_Panel;



    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("VideoPlayCounter") == 0)
        {
            Animation_Panel.SetActive(true);
            SkipBtn.SetActive(true);
            PlayerPrefs.SetInt("VideoPlayCounter", 1);

            // Both start at 5 s: Wait2 turns on Camera2, and Wait1 waits another 1 s before Wait3
            // turns off the start camera, so the two overlap for 1 s.
            Invoke("Wait1", 5f);
            Invoke("Wait2", 5f);

        }
        else
        {
            Animation_Panel.SetActive(false);
            GamePlay_Panel.SetActive(true);
        }



    }

    // Update is called once per frame
    void Update()
    {
        if (Movementchk)
        {
            // Walks the customer forward at 1 unit per second from Wait6 until Wait7 hides them.
            customer.transform.Translate(Vector3.forward * Time.deltaTime);
        }

    }


    void Wait1()
    {
        Invoke("Wait3", 1f);
    }
    void Wait2()
    {
        Camera2.gameObject.SetActive(true);
    }
    void Wait3()
    {
        Camera_Start.gameObject.SetActive(false);
        Invoke("Wait4", 4f);
    }

    void Wait4()
    {
        Camera2.gameObject.SetActive(false);
        ScreenFaderSB.SF_Instance.FadeIn();
        Invoke("Wait5", 2f);

    }
    void Wait5()
    {
        ScreenFaderSB.SF_Instance.FadeOut();
        Camera3.gameObject.SetActive(true);
        customer.transform.GetComponent<Animator>().SetTrigger("Call");

        Invoke("Wait6", 5f);
    }

    void Wait6()
    {
        Movementchk = true;
        customer.GetComponent<CharacterBehaviour>()._Walking();
        // Wait8 (2.7 s) fades in before Wait7 (3.5 s) hides the customer, so the cut happens
        // behind the fade.
        Invoke("Wait8", 2.7f);
        Invoke("Wait7", 3.5f);
    }
    void Wait7()
    {
        customer.gameObject.SetActive(false);
        cameralast.gameObject.SetActive(true);
        ScreenFaderSB.SF_Instance.FadeOut();
    }
    void Wait8()
    {
        ScreenFaderSB.SF_Instance.FadeIn();

        Invoke("Wait9", 1.5f);
    }
    void Wait9()
    {
        ScreenFaderSB.SF_Instance.FadeOut();
        Taxi1.gameObject.SetActive(false);
        Taxi2.gameObject.SetActive(true);
        Invoke("Wait10", 5f);
    }
    void Wait10()
    {
        ScreenFaderSB.SF_Instance.FadeIn();
        Invoke("Wait11", 2f);
    }
    void Wait11()
    {
        Femeale_EndPoint.SetActive(true);
        Invoke("Wait12", 1f);
    }
    void Wait12()
    {
        ScreenFaderSB.SF_Instance.FadeOut();
        GameObject.Find("Camera").GetComponent<AudioSource>().enabled = true;
        Invoke("GameStart", 2f);
    }
    void Scene1_Show()
    {
        GamePlay_Panel.SetActive(true);

    }

    public void Skip_Button()
    {
        print("i am called");
        GamePlay_Panel.gameObject.SetActive(true);
        Animation_Panel.gameObject.SetActive(false);

        SkipBtn.SetActive(false);

        // Resets time scale in case it was changed elsewhere, so gameplay does not start slowed or
        // paused.
        Time.timeScale = 1;

        CancelInvoke();
    }
    void GameStart()
    {
        GamePlay_Panel.SetActive(true);
        Animation_Panel.SetActive(false);

        Time.timeScale = 1;

        CancelInvoke();
    }
}
