using UnityEngine;

public class FireButtom : MonoBehaviour {

	private Tank tank;

	// Use this for initialization
	void Start () {

		tank = GameObject.FindGameObjectWithTag("MyTank").GetComponent<Tank>();

		//set the sound
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick () {

		//check state
		if(MyDefine.stoped)
		{
			return;
		}

		tank.Fire();
	}
}
