/*
 * Locks the screen to left landscape and shows the banner ad on wake. Escape or Home sets the
 * return flag that MyScreen1 reads, then loads the welcome scene.
 */
using UnityEngine;

public class MyScreen2 : MonoBehaviour
{
	private void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().myShowBanner();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
		{
			MyDefine.isBackToWelcomScene = true;
			Application.LoadLevel("WelcomeScene");
		}
	}
}
