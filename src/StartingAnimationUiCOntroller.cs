using UnityEngine;

/// <summary>
/// Relay for animation events on this object, which can only call methods on its own components, so
/// it forwards them to StartingAnimationHandling.
/// </summary>
public class StartingAnimationUiCOntroller : MonoBehaviour {

    public GameObject fadeInObj;
    public GameObject fadeOutObj;


    public GameObject rocket;

    public StartingAnimationHandling animationHandling;


    void OnEnable()
    {

    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void FadeIn()
    {
        ScreenFaderSB.SF_Instance.FadeIn();
    }
    public void FadeOut()
    {
        ScreenFaderSB.SF_Instance.FadeOut();
      
    }

    public void EnableRocket()
    {
        rocket.SetActive(true);
    }

    public void BlastPlayers()
    {
        animationHandling.BlastPlayers();
    }

    public void EnableNextScene(int index)
    {
        animationHandling.OpenNextScene(index);
    }


    public void Scene4Events(int index)
    {
        animationHandling.Scene4Events( index);
    }

    public void Scene5Event()
    {
        animationHandling.Scene5Events();
    }

    public void EndAnim()
    {
        animationHandling.EndAnim();
    }
}
