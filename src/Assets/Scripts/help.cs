/*
 * Start hides the AdMob banner. Each new first touch is raycast from the main camera, and a hit on
 * the collider named btnDone logs it and shows a Chartboost interstitial.
 */
using UnityEngine;

public class help : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        AdmobAds.bannerView.Hide();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			// Only the Began phase counts, so a held finger triggers the action once.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Vector3 touchPosition = Input.GetTouch(0).position; 
				
				Ray ray = Camera.main.ScreenPointToRay(touchPosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
				    string selName = hit.collider.name;
	
					if(selName.Equals("btnDone")){
							print ("hit name: "+selName);
                            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
					}
				}    
			}
			

		}
		
	}
}
