/*
 * Sets the button sound to the shared volume and opens a store page when clicked.
 */
using UnityEngine;

public class Rate : MonoBehaviour {

	void Start () {

		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	
	}

	void OnClick(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dallevex.TankWar3D");
	}

}
