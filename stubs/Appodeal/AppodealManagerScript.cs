// Stand-in for the ad SDK's manager: it logs each request; no ad is shown.
using UnityEngine;

public class AppodealManagerScript : MonoBehaviour
{
	public void showInterstitialOrVideo() { Debug.Log("Ads: interstitial or video requested (stand-in, no ad shown)"); }
	public void showFinishInterstitial() { Debug.Log("Ads: finish interstitial requested (stand-in, no ad shown)"); }
}
