using UnityEngine;

public class HightestScoreLabel : MonoBehaviour {
	
	private UILabel uilabel;
	
	void Awake()
	{
		//set the hightest to the lable
		uilabel = gameObject.GetComponent<UILabel>();
		uilabel.text = PlayerPrefs.GetInt("HightestScore", 0).ToString();
	}
}
