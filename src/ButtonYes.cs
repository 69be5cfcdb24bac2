/*
 * Quits the application from the exit prompt.
 */
using UnityEngine;

public class ButtonYes : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		Application.Quit();
	}
}
