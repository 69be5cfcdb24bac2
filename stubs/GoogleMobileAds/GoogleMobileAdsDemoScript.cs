// Stand-in of the ad plug-in's script: no ad network; each call prints one line.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void RequestInterstitial() { Debug.Log("ad: interstitial requested"); }

    public void ShowInterstitial() { Debug.Log("ad: interstitial shown"); }

    public void myShowBanner() { Debug.Log("ad: banner shown"); }

    public void myHideBanner() { Debug.Log("ad: banner hidden"); }
}
