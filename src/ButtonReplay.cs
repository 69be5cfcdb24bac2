/*
 * Reloads the Tank War scene and clears the static pause flag, which outlives the scene load.
 */
using UnityEngine;

public class ButtonReplay : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		Application.LoadLevel("Tank War");
		MyDefine.stoped = false;
	}
}
