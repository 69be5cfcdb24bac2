/*
 * Three menu components. ButtonSoundOn flips the global volume between 1 and 0, reading its
 * background sprite as the current state, and pushes the new value to seven named menu buttons.
 * ButtonTankList buttons ask the DealButtons object to slide to panel 1 or 2. CardPanel turns the
 * saved high score into a level from 0 to 15 and lights stars and tank icons to match.
 */
using UnityEngine;

public class ButtonSoundOn : MonoBehaviour {

	void Start () 
	{
		// Only a volume of exactly 1 counts as on; any other value shows the off sprite.
		if(MyDefine.volumn == 1)
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "TankUI_56";
		}
		else
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "TankUI_77";
		}
	}

	void OnClick()
	{
		// The on/off state is read from the sprite that Start chose from the volume.
		if(gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName == "TankUI_56")
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "TankUI_77";
			MyDefine.volumn = 0;
			Debug.Log(MyDefine.volumn);
		}
		else
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "TankUI_56";
			MyDefine.volumn = 1;
			Debug.Log(MyDefine.volumn);
		}

		// GameObject.Find only sees active objects, so all seven buttons must be present and
		// active in the menu when this runs.
		GameObject.Find("ButtonBack").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonCard").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonMap").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonPlay").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonRanks").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonRate").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		GameObject.Find("ButtonSetting").GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
}

public class ButtonTankList : MonoBehaviour {

	private int id;
	
	void Start () 
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;

		// Any other name leaves id at its default of 0.
		if(gameObject.name == "ButtonRank1")
		{
			id = 1;
		}
		else if(gameObject.name == "ButtonRank2")
		{
			id = 2;
		}
	}

	void OnClick()
	{
		GameObject.Find("DealButtons").GetComponent<DealButtons>().SetID(id);
	}
}

public class CardPanel : MonoBehaviour {
	
	private Transform mTransform;
	private int level;
	
	// Use this for initialization
	void Start () 
	{
		mTransform = gameObject.transform;
		
		//set level by the high score
		int highestScore = PlayerPrefs.GetInt("HightestScore", 0);
		// Thresholds are checked from the top and the first match wins; for example, 95000 fails
		// every check above 90000 and gets level 6. Below 4000, level keeps its default of 0.
		if(highestScore >= 500000)
		{
			level = 15;
		}
		else if(highestScore >= 450000)
		{
			level = 14;
		}
		else if(highestScore >= 400000)
		{
			level = 13;
		}
		else if(highestScore >= 350000)
		{
			level = 12;
		}
		else if(highestScore >= 300000)
		{
			level = 11;
		}
		else if(highestScore >= 250000)
		{
			level = 10;
		}
		else if(highestScore >= 210000)
		{
			level = 9;
		}
		else if(highestScore >= 170000)
		{
			level = 8;
		}
		else if(highestScore >= 130000)
		{
			level = 7;
		}
		else if(highestScore >= 90000)
		{
			level = 6;
		}
		else if(highestScore >= 60000)
		{
			level = 5;
		}
		else if(highestScore >= 40000)
		{
			level = 4;
		}
		else if(highestScore >= 20000)
		{
			level = 3;
		}
		else if(highestScore >= 12000)
		{
			level = 2;
		}
		else if(highestScore >= 4000)
		{
			level = 1;
		}


		//the level is 0, just exit function
		if(level == 0)
		{
			return;
		}

		//set small stars
		for(int i = 1; i <= level; i++)
		{
			// Expects children named Start1 up to Start followed by the level number.
			mTransform.FindChild("Start" + i).GetComponent<UISprite>().enabled = true;
		}
		//set big stars 
		int num = level / 5;
		if(num > 0)
		{
			for(int i = 1; i <= num; i++)
			{
				mTransform.FindChild("StartBig" + i).GetComponent<UISprite>().enabled = true;
			}
		}
		// Rounds up, so level 6 gives ceil(1.2) = 2 and two tank icons are swapped, while level 15
		// gives 3.
		num = Mathf.CeilToInt(level / 5.0f);
		switch(num)
		{
			case 1:
				mTransform.FindChild("Tank1").GetComponent<UISprite>().spriteName = "TankUI_127";
				mTransform.FindChild("Tank1").localScale = new Vector3(146, 144, 1);
				break;
			case 2:
				mTransform.FindChild("Tank1").GetComponent<UISprite>().spriteName = "TankUI_127";
				mTransform.FindChild("Tank1").localScale = new Vector3(146, 144, 1);
				mTransform.FindChild("Tank2").GetComponent<UISprite>().spriteName = "TankUI_129";
				mTransform.FindChild("Tank2").localScale = new Vector3(146, 144, 1);
				break;
			case 3:
				mTransform.FindChild("Tank1").GetComponent<UISprite>().spriteName = "TankUI_127";
				mTransform.FindChild("Tank1").localScale = new Vector3(146, 144, 1);
				mTransform.FindChild("Tank2").GetComponent<UISprite>().spriteName = "TankUI_129";
				mTransform.FindChild("Tank2").localScale = new Vector3(146, 144, 1);
				mTransform.FindChild("Tank3").GetComponent<UISprite>().spriteName = "TankUI_131";
				mTransform.FindChild("Tank3").localScale = new Vector3(146, 144, 1);
				break;
		}
	}
}
