/*
 * Fades a full-screen image in and out. It also serves as a shared access point for scene loading
 * and a few audio sources. FadeIn and FadeOut each change alpha by one step and set a flag. Update
 * then keeps calling them every frame until alpha reaches 1 or 0. SF_Instance is assigned in Start
 * and is used by other scripts to reach the fader.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFaderSB : MonoBehaviour {
 
    bool IsFadeIn;
    bool IsFadeOut;
    public float speed = 1;
    public Image FaderImage;
    public static ScreenFaderSB SF_Instance;

	public AnimationHandler animationHandler;

	public GameObject loadingObj;

	public AudioSource zoonObject,walkingPlayerAs,carryingSolider;
	public AudioClip helpSound;
    // Use this for initialization
    void Start()
    {
        SF_Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsFadeIn)
            FadeIn();
        if (IsFadeOut)
            FadeOut();
    }

    public void FadeIn()
    {
        IsFadeIn = true;
        // Each step adds 0.01 plus speed times the frame time. With speed 1 at 60 fps the step is
        // about 0.027, so a fade from 0 takes about 38 frames.
        FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a + 0.01f + speed * Time.deltaTime);
        if (FaderImage.color.a >= 1)
        {
            IsFadeIn = false;
        }

    }

    public void FadeOut()
    {
        IsFadeOut = true;
        FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a - 0.01f - speed * Time.deltaTime);
        if (FaderImage.color.a <= 0)
        {

            IsFadeOut = false;
        }
    }

	public void OpenNextScene(int index)
	{
		animationHandler.OpenNextScene(index);
	}

	public void OpenGamePlay()
	{
		Debug.Log("Got it man");
		loadingObj.SetActive(true);
		// Shows the loading object, then loads the scene named "GamePlay".
		Application.LoadLevel("GamePlay");
	}

	public void PlayZoonSound()
	{
		zoonObject.Play();
	}

	public void PlayPlayerWalkSound()
	{
		walkingPlayerAs.Play();
		carryingSolider.Play();
	}
}
