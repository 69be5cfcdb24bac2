/*
 * Locks the screen to left landscape and requests an interstitial ad at start. It shows the ad 1.2
 * seconds after MyDefine.isBackToWelcomScene flags a return to this scene.
 */
using UnityEngine;

public class MyScreen1 : MonoBehaviour
{
	private float theTime;

	private void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}

	private void Start()
	{
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
	}

	private void Update()
	{
		if (MyDefine.isBackToWelcomScene)
		{
			theTime += Time.deltaTime;
			if (theTime >= 1.2f)
			{
				GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
				// Resetting both the timer and the flag shows the ad once per return.
				theTime = 0f;
				MyDefine.isBackToWelcomScene = false;
			}
		}
	}
}
