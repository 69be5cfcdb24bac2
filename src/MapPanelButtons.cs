/*
 * Map selection buttons: ButtonMap1 selects level 1 and any other name selects level 0. show
 * stores the level in MyDefine.levelID and toggles the sibling Select highlight.
 */
using UnityEngine;

public class MapPanelButtons : MonoBehaviour {
	
	private int levelID;
	
	// Use this for initialization
	void Start () {

		//set the sound
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;

		//set levelID
		if(gameObject.name == "ButtonMap1")
		{
			levelID = 1;
		}
		else
		{
			levelID = 0;
		}
		
		// Every button also writes levelID on Start, so after loading the value is whichever
		// button started last.
		show();
	}
	
	void OnClick()
	{
		show();
	}
	
	void show()
	{
		//save for again
		MyDefine.levelID = levelID;
		
		if(levelID == 1)
		{
			gameObject.transform.parent.FindChild("Select").GetComponent<UISprite>().enabled = true;
		}
		else
		{
			gameObject.transform.parent.FindChild("Select").GetComponent<UISprite>().enabled = false;
		}
	}	
}
