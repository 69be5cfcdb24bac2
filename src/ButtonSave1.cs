using UnityEngine;

//the slot buttons ButtonSave1, ButtonSave2 and ButtonSave3 of the load and save panel
public class ButtonSave1 : MonoBehaviour {

	public bool isSave;
	private int id;

	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;

		//the slot number comes from the name
		if(gameObject.name == "ButtonSave1")
		{
			id = 1;
		}
		else if(gameObject.name == "ButtonSave2")
		{
			id = 2;
		}
		else if(gameObject.name == "ButtonSave3")
		{
			id = 3;
		}
	}

	void OnClick()
	{
		if(isSave)
		{
			GameObject tank = GameObject.FindGameObjectWithTag("MyTank");
			SceneControl sc = tank.GetComponent<SceneControl>();

			//wave has already moved on to the next one, so save the one being fought
			int circle = sc.circle;
			int wave = sc.wave - 1;
			if(wave == 0)
			{
				wave = 8;
				circle--;
			}

			PlayerPrefs.SetInt("isSaved" + id, 1);
			PlayerPrefs.SetInt("life" + id, tank.GetComponent<Tank>().life);
			PlayerPrefs.SetInt("scoreNow" + id, sc.score);
			PlayerPrefs.SetInt("circle" + id, circle);
			PlayerPrefs.SetInt("wave" + id, wave);
			PlayerPrefs.SetInt("remainNum" + id, sc.enemyNumNowInThisWave);
			PlayerPrefs.SetInt("missalNum" + id, GameObject.Find("ButtonFireDismissial").GetComponent<ButtonFireDismissial>().dismissialNum);

			//back to the game
			MyDefine.stoped = false;
			GameObject.Find("ButtonSave").GetComponent<UIButton>().isEnabled = true;
			Destroy(gameObject.transform.parent.gameObject);
		}
		else
		{
			//load the saved game
			MyDefine.loadGameID = id;
			MyDefine.stoped = false;
			Application.LoadLevel("Tank War");
		}
	}
}
