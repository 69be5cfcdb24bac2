/*
 * Shows the map title when MyDefine.levelID is 1 and leaves the label blank otherwise.
 */
using UnityEngine;

public class LabelMap : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(MyDefine.levelID == 1)
		{
			gameObject.GetComponent<UILabel>().text = "Map One (Task：Destory Tanks)";
		}
		else
		{
			gameObject.GetComponent<UILabel>().text = "";
		}
	}
}
