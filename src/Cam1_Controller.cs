/*
 * Fires three missiles one second apart from Jet_Pos's position and rotation, plays the jet and
 * soldier sounds on request, and hands over to nextScene by activating it and deactivating itself.
 */
using UnityEngine;
using System.Collections;

public class Cam1_Controller : MonoBehaviour
{

    public GameObject Bullet;
    public GameObject Jet_Pos;
    public GameObject nextScene;
    int MissileCount;
    public AudioSource jetSound;
    public AudioSource solidersTalking;

    void Start ()
    {

	}
	
	void Update ()
    {
	

	}

    public void Call_MissileFunc()
    {

         StartCoroutine(Fire_Missile());

    }


    IEnumerator Fire_Missile()
    {
        // MissileCount is never reset, so once three have been fired, each later call fires one
        // more missile.
        MissileCount++;

        yield return new WaitForSeconds(1f);


        Instantiate(Bullet, Jet_Pos.transform.position, Jet_Pos.transform.rotation);

        // The count is raised before this check, so counts 1, 2 and 3 spawn three missiles, and
        // the third ends the chain.
        if (MissileCount < 3)
        {

            StartCoroutine(Fire_Missile());

        }


    }

    public void OpenNext()
    {
        nextScene.SetActive(true);
        gameObject.SetActive(false);
    }
    public void PlayJetSound()
    {
        jetSound.Play();
    }
    public void PlaySolidersTalkingSound()
    {
        solidersTalking.Play();
    }
}
