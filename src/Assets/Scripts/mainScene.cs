/*
 * Holds the shared 320x480 GUI reference size and the scale vector that the menu scripts recompute
 * in each OnGUI. Start seeds default PlayerPrefs on a first launch. Update raycasts each new touch
 * and loads scene 1 when the collider named btnStart is hit.
 */
using UnityEngine;

public class mainScene : MonoBehaviour {
	
	 public static float originalWidth = 320.0f; // define here the original resolution
     public static float originalHeight = 480.0f; // you used to create the GUI contents 
	 public static Vector3 scale;
	 
	 public static int firstRun;
	
	/// <summary>
	/// The presence of the NumberOfDie key marks a prior run. Without it, this stores 6 dice,
	/// volume 0.5, scale 100 and texture 0, then returns 1; otherwise it returns 0.
	/// </summary>
	public static int IsFirstRun()
	{
		if(PlayerPrefs.HasKey("NumberOfDie"))
		{
			firstRun = 0;
			print("NOT first run");
		}
		else
		{
			firstRun = 1;
			
			PlayerPrefs.SetInt("TextureIndex", 0);
			PlayerPrefs.SetInt("NumberOfDie", 6);
			PlayerPrefs.SetFloat("Audio",  0.5f);
			PlayerPrefs.SetFloat("Scale", 100);
			
			
			print("first run");
		}
		
		return firstRun;
	}

	// Use this for initialization
	void Start () {
		 IsFirstRun();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Vector3 touchPosition = Input.GetTouch(0).position; 
				
				Ray ray = Camera.main.ScreenPointToRay(touchPosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
				    string selName = hit.collider.name;
	
					if(selName.Equals("btnStart")){
							print ("hit name: "+selName);
							Application.LoadLevel(1);
					}
				}    
			}
			

		}
	}
}
