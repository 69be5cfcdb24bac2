/*
 * Closes the exit prompt: it re-enables the exit button, clears the pause flag and destroys the
 * panel tagged ExitPanel.
 */
using UnityEngine;

public class ButtonNo : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		GameObject.Find("ButtonExit").GetComponent<UIButton>().isEnabled = true;
		MyDefine.stoped = false;
		Destroy(GameObject.FindGameObjectWithTag("ExitPanel"));
	}
}
