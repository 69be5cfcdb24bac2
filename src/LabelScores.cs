/*
 * Shows the tank's score once at Start; it is not refreshed afterwards.
 */
using UnityEngine;

public class LabelScores : MonoBehaviour {

	private UILabel uiLabel;

	void Start () {
		uiLabel = gameObject.GetComponent<UILabel>();
		uiLabel.text = "" + GameObject.FindGameObjectWithTag("MyTank").GetComponent<SceneControl>().score;
	}
}
