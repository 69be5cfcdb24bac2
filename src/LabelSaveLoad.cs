/*
 * Retitles the label to Tap To Load only in the menu scene.
 */
using UnityEngine;

public class LabelSaveLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName == "menu")
		{
			gameObject.GetComponent<UILabel>().text = "Tap To Load";
		}
	}
}
