/*
 * Plays the scene's animation sound each time this object is enabled, and swaps which entry of
 * totalScenes is active.
 */
using UnityEngine;

public class AnimationHandler : MonoBehaviour
{
    private SoundController soundController;
    public GameObject[] totalScenes;
    void OnEnable()
    {

        soundController = FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.PlayAnimationSound();
        
        }
        
    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OpenNextScene(int index)
    {
        // Needs 1 ≤ index < totalScenes.Length; for example, 2 hides entry 1 and shows entry 2.
        totalScenes[index-1].SetActive(false);
        totalScenes[index].SetActive(true);
    }
}
