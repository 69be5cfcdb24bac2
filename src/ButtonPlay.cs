/*
 * Goes to the menu scene as a new game and resets the menu to its first panel; ignored while
 * paused.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		if(MyDefine.stoped)
		{
			return;
		}

		MyDefine.isLoadSavedGame = false;
		MyDefine.panelID = 0;
		Application.LoadLevel("menu");
	}
}
