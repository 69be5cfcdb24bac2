/*
 * Locks the screen to left landscape and hides the banner ad when this object wakes.
 */
using UnityEngine;

public class MyScreen3 : MonoBehaviour
{
	private void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortraitUpsideDown = false;
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().myHideBanner();
	}
}
