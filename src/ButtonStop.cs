/*
 * Pauses the game and opens the stop panel, either from a click, which also shows an interstitial
 * ad, or from an Escape or Home key release in Update. Both paths return early when the game is
 * already paused, so only one panel is created.
 */
using UnityEngine;

public class ButtonStop : MonoBehaviour {
	public GameObject gameStopPanel;
	private GameObject thisPanel;
	// Use this for initialization
	void Start () {
	gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick () {
	//check state
		if(MyDefine.stoped)
		{
			return;
		}

		MyDefine.stoped = true;

		gameObject.GetComponent<UIButton>().isEnabled = false;
		thisPanel = Instantiate(gameStopPanel);
		thisPanel.transform.parent = GameObject.Find("Panel").transform;
		thisPanel.transform.localPosition = new Vector3(42, 0, -93);
		thisPanel.transform.localScale = new Vector3(1, 1, 360);

		//show add
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}

	void Update()
	{
		// GetKeyUp is true only on the frame the key is released, not on every frame it is held.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
		{
			//check state
			if(MyDefine.stoped)
			{
				return;
			}

			MyDefine.stoped = true;

			gameObject.GetComponent<UIButton>().isEnabled = false;
			thisPanel = Instantiate(gameStopPanel);
			thisPanel.transform.parent = GameObject.Find("Panel").transform;
			thisPanel.transform.localPosition = new Vector3(42, 0, -93);
			thisPanel.transform.localScale = new Vector3(1, 1, 360);
		}
	}
}
