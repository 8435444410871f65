using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Flies the player with the on-screen joystick while it is shown and the flight is not over.
/// </summary>
public class FlyingPlayerController : MonoBehaviour {

	public GameObject joyStick;
	public GameObject inHandPlayer;
	public float speed = 10;
	private bool isGameOver;
	private LevelManager levelManager;

	void Start ()
	{
		levelManager = FindObjectOfType<LevelManager>();
	}

	void Update ()
	{
		if(joyStick.activeSelf && !isGameOver)
		{
			Vector3 move = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("UpDown"), CrossPlatformInputManager.GetAxis("Vertical"));
			transform.position += move * speed * Time.deltaTime;
		}
	}

	public void EnableJoyStick(bool enable)
	{
		joyStick.SetActive(enable);
	}

	/// <summary>
	/// The pickup takes the player over: it stands at the level's firstPoint, with the joystick off until
	/// the cutscene gives it back.
	/// </summary>
	public void ForFirstPoint()
	{
		transform.position = levelManager.currlevel.firstPoint.transform.position;
		joyStick.SetActive(false);
	}

	public void ChangePlayerToCarrying()
	{
		GetComponent<Animator>().SetBool("Carrying", true);
	}

	public void EnableInHandPlayer(bool enable)
	{
		inHandPlayer.SetActive(enable);
	}

	/// <summary>
	/// Ends the flight; at the last point the player stands at the level's lastPoint and lets the
	/// carried soldier go.
	/// </summary>
	public void StopPlayerGameIsOver(bool atLastPoint)
	{
		isGameOver = true;
		joyStick.SetActive(false);
		if(atLastPoint)
		{
			transform.position = levelManager.currlevel.lastPoint.transform.position;
			inHandPlayer.SetActive(false);
		}
	}
}
