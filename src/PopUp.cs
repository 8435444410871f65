/*
 * Fills a popup's title, message and button texts, and closes it by destroying its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

	public Text title_txt;
	public Text msg_txt;
	public Text btn_txt;

	public void InitPopUp(string  title,string msg,string btnText,string backBtnAction)
	{
		title_txt.text = title.ToString();
		msg_txt.text = msg.ToString();
		btn_txt.text = btnText.ToString();
	}

	public void BackBtn()
	{
		Destroy(gameObject);
	}
}
