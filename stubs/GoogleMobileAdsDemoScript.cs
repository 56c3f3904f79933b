// Stand-in for the game's ad script, built on the Google Mobile Ads service, which is not rebuilt here:
// asking for an interstitial prints that one was asked for, and no ad is shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial()
	{
		Debug.Log("Interstitial ad asked for (ad stand-in: none shown)");
	}
}
