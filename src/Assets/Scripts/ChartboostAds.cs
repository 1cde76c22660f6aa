/*
 * Wires the component to Chartboost's interstitial and more-apps events while it is enabled, and
 * unhooks them when it is disabled. Each handler logs the event; dismissing or closing an
 * interstitial re-caches it for that location and loads scene 1, while dismissing, closing or
 * clicking the more-apps page re-caches it and quits the application. Both display checks return
 * true, so no ad is vetoed here.
 */
using UnityEngine;

using ChartboostSDK;

public class ChartboostAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The events are static members of Chartboost, so each subscription here must be matched by a
	/// removal in OnDisable, or the static delegate keeps pointing at this component after it is
	/// gone.
	/// </summary>
	void OnEnable()
	{
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps +=	didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
	}
	
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
		
		// Asks Chartboost to cache a new interstitial for the same location before the scene
		// changes, so a later show at that location has one to load.
		CBExternal.cacheInterstitial(location);
		
		// Dismiss and close both end in scene index 1; a click only re-caches and leaves the scene
		// as it is.
		Application.LoadLevel(1);
	}
	
	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
		
		CBExternal.cacheInterstitial(location);
		Application.LoadLevel(1);
		
	}
	
	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
		
		CBExternal.cacheInterstitial(location);
	}
	
	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
	}

	/// <summary>
	/// Returning true lets every interstitial through; returning false here would stop it being
	/// shown.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location)
	{
		Debug.Log("shouldDisplayInterstitial: " + location);
		return true;
	}

	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
	}

	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}

	void didDismissMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
		
		CBExternal.cacheMoreApps(location); 
		
		// BetterAccelometer opens the more-apps page from the Escape key and the btnQuit button,
		// so leaving that page in any of these three ways is what actually ends the app.
		Application.Quit();
	}

	void didCloseMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));
		
		CBExternal.cacheMoreApps(location);
		
		Application.Quit();
	}

	void didClickMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
		
		CBExternal.cacheMoreApps(location);
		
		Application.Quit();
	}

	void didCacheMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));
	}

	bool shouldDisplayMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}", location));
		return true;
	}

	void didDisplayMoreApps(CBLocation location)
	{
		Debug.Log("didDisplayMoreApps: " + location);
	}
	
	/// <summary>
	/// Removes exactly the handlers added in OnEnable; keep the two lists in step when adding an
	/// event.
	/// </summary>
	void OnDisable()
    {	
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -=	didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;	
    }
}
