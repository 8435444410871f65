/*
 * Drives a cutscene step by step. Change_Movement, called with step numbers, sets movement flags
 * and fires animation triggers and sounds. Update applies those flags to Player each frame.
 * OpenNext hands over to nextScene.
 */
using UnityEngine;

public class Cam_4 : MonoBehaviour
{

    public GameObject Player;
    public GameObject Target;
    public GameObject Player_BodyPart;
    public GameObject Body;

    bool MoveDown;
    bool MoveForward;
    bool MoveUp;

    public AudioSource soliderPain;
    public AudioSource playerAudioSource;
    public AudioClip flySound;
    public AudioClip jumpDown;
    public AudioClip dontGiveUpSound;

    public GameObject nextScene;

    void Start ()
    {
    }

    void Update()
    {

        // The flags can be on together, and only steps 1 and 2 clear any of them, so once MoveUp
        // is set it stays on.
        if (MoveDown)
        {
            Player.transform.Translate(Vector3.down * 1 * Time.deltaTime);

        }
        if (MoveForward)
        {
            Player.transform.Translate(Vector3.forward * 0.5f * Time.deltaTime);
            // Moves along local forward and then faces Target, so the heading follows Target every
            // frame.
            Player.transform.LookAt(Target.transform.position);

        }
        if (MoveUp)
        {
            Player.transform.Translate(Vector3.up * 2 * Time.deltaTime);
        }

    }

    public void Change_Movement(int N)
    {
        // Step numbers other than 0 to 5 do nothing.
        switch (N)
        {

            case 0:

                MoveDown = true;

                break;

            // Step 1 stops the descent and starts the walk toward Target.
            case 1:

                MoveDown = false;
                MoveForward = true;

                Player.GetComponent<Animator>().SetTrigger("Walk");
                soliderPain.Play();
                playerAudioSource.PlayOneShot(jumpDown);
                GetComponent<AudioSource>().Play();
                break;

            case 2:

                MoveForward = false;
                Player.GetComponent<Animator>().SetTrigger("Pick");
                playerAudioSource.PlayOneShot(dontGiveUpSound);
                break;


            case 3:

                Player.GetComponent<Animator>().SetTrigger("PickUp");
                // Parenting Target to the body part makes it follow that part as it moves.
                Target.transform.parent = Player_BodyPart.transform;
                break;


            case 4:

                // Snaps Target to Body's position and rotation; since it stays parented, it keeps
                // following Player_BodyPart afterwards.
                Target.transform.position = Body.transform.position;
                Target.transform.rotation = Body.transform.rotation;

                break;
            case 5:

                MoveUp = true;

                break;
        }


    }
    public void OpenNext()
    {
        nextScene.SetActive(true);
        gameObject.SetActive(false);
    }
    public void FlyUpSound()
    {
        playerAudioSource.PlayOneShot(flySound);
    }

}
