/*
 * Builds a bottom banner for the set ad unit when the script starts, loads one request, and keeps
 * the banner static.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAds : MonoBehaviour {

	public static BannerView bannerView;
	public string adUnitId;

	// Use this for initialization
	void Start () {
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}
}
