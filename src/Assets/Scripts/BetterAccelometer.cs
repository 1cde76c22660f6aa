using UnityEngine;
using ChartboostSDK;

public class BetterAccelometer : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;
	
	//sfx
	public AudioClip snd; //collision sfx
	public AudioClip dice2dice;
	bool played = false;
	
	//dice texture array 
	public Texture[] diceTexture;
	public Texture[] bgTexture;
	public int diceTextureIndex;
	public int bgTextureIndex;
	
	//table for bgTexture
	GameObject table;
	
	//acceleration
	Vector3 zeroAc, curAc;
	float axisH, axisV, axisU;
	Vector3 movement;
	
	//gui
	public GUISkin menuSkin;
	static int index; //used for dice/scene changer
	
	//personalise die experience
	public GameObject prefab;//the die prefab
	public GameObject menuPrefab; //prefab the will float above the die dice
	
	GameObject popupInstance; //instansiate menu
	GameObject popupInstanceFrozen; //frozen dice menu
	GameObject popupColorInstance; //color selector menu
	
	//die setup
	//positioning
	public float spacing;
	public float speedAc = 6000f;
	
	//sensativity values
	float sensH = 3f;
	float sensV = 3f;
	float smooth = 0.1f;
	
	//grid values
	public float gridX = 5f;
	public float gridY = 5f;
	
	//position and sclae and volume
	Vector3 menuPosition = new Vector3(19f,30f,-1f); //static dice popup menu
	Vector3 colorMenuPosition = new Vector3(0,32,-2); //static dice popup menu
	Vector3 pos;
	
	float diceScale;
	float diceVolumeLevel;
	int retrievedNumberOfDie;
	int popup1Present;
	
	/// <summary>
	/// The current reading becomes the neutral pose, so tilt is measured from how the device was
	/// held when the table opened.
	/// </summary>
	void ResetAxes() 
	{
		zeroAc = Input.acceleration;
		curAc = Vector3.zero;
	}

	void Awake()
	{
			// Keeps the screen on while the player tilts the device without touching it.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void CreateMyInstance()
	{
		// Loaded by name from a Resources folder, so the prefab must keep the name PopupMenu.
		popupInstance = Instantiate(Resources.Load("PopupMenu"), menuPosition, Quaternion.identity) as GameObject;
	}
	
	// Use this for initialization
	void Start ()
	{  
		ResetAxes();
		
		// spacing lies in 0 to 2 and scales pos below. With 0.5, x and z fall within plus or minus
		// 4 and y within 0.5 to 20. All dice start at this one point.
		spacing = Random.Range(0f,2f); //random x,z position
		
		//new de selectionscreen
		diceTextureIndex = PlayerPrefs.GetInt("TextureIndex");
		bgTextureIndex = PlayerPrefs.GetInt("BgTextureIndex");
		diceScale = PlayerPrefs.GetFloat("Scale");
		diceVolumeLevel = PlayerPrefs.GetFloat("Audio");
							  
		AudioListener.volume = diceVolumeLevel;
		
		table = GameObject.Find("Table");
		// Both saved indexes must lie inside their texture arrays, or this line throws and Start
		// ends before any die is made.
		table.renderer.material.mainTexture = bgTexture[bgTextureIndex];
		// Set on the prefab before the loop so every copy starts with the saved texture.
		prefab.renderer.material.mainTexture = diceTexture[diceTextureIndex];
			
		pos = new Vector3(Random.Range(-8f,8f),Random.Range(1f,40f),Random.Range(-8f,8f))*spacing;
		
		retrievedNumberOfDie = PlayerPrefs.GetInt("NumberOfDie");
		print ("No. of Die: "+retrievedNumberOfDie);
		
	
		// Dice are named dice0 to dice(n-1). Update and Roll All reach them only through these
		// names, so both loops must use the same prefix and count.
		for(int i = 0; i < retrievedNumberOfDie; i++)
		{
			GameObject c = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
			c.name = "dice"+i;
			print ("Prefab name: "+c.name);
			
			c.transform.localScale = new Vector3(diceScale,diceScale,diceScale);
			
			
			// Random.Range with ints excludes the upper bound, so i2 is always 1 or 2 and one of
			// the two branches always runs.
			int i2 = Random.Range(1,3);
				
				if(i2 == 1)
				{
					c.rigidbody.AddForce(Vector3.forward * Random.Range(300, 3000));
					c.rigidbody.AddTorque(Vector3.forward * Random.Range(300, 1000));
					c.rigidbody.AddTorque(Vector3.right * Random.Range(300, 1000));
				}
				else if (i2 == 2)
				{
					c.rigidbody.AddForce(Vector3.back * Random.Range(300, 3000));
					c.rigidbody.AddTorque(Vector3.back * Random.Range(300, 1000));
					c.rigidbody.AddTorque(Vector3.left * Random.Range(300, 1000));
				}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		// Eases toward the tilt measured from the zero pose. At 60 fps t is about 0.0167 / 0.1 =
		// 0.17, so each frame covers a sixth of the gap. A frame slower than 0.1 s gives t above
		// 1, which Lerp clamps, so the value jumps straight to the target.
		curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);
				
		// With sensitivity 3, a reading of 1 gives 3. The clamp of 20 only bites past about 6.67.
		axisV = Mathf.Clamp(curAc.y * sensV, -20.0f, 20.0f);
		axisH = Mathf.Clamp(curAc.x * sensH, -20.0f, 20.0f);

		// Device y drives world z. The push is always horizontal.
		movement = new Vector3(axisH,0,axisV);
		
		for(int i = 0; i < retrievedNumberOfDie; i++)
		{
			GameObject c = GameObject.Find("dice"+i);
			// Deleted dice leave gaps in the numbering and are skipped.
			if(c == null)
				continue;
			
			// Gray is the only frozen marker, compared exactly. Freeze sets it, UnFreeze sets
			// white, and any other colour counts as free.
			if(!c.renderer.material.color.Equals(Color.gray))
			{
			// Lifts a die by 1.5 units when the push is strong. The limit 2.5 is a magnitude of
			// about 1.58, so axisH 1.2 with axisV 1.2 (1.44 + 1.44 = 2.88) lifts. This is a
			// teleport through Translate, not a force.
			if(movement.sqrMagnitude > 2.5f)
				c.rigidbody.transform.Translate(0,1.5f,0);
		
			c.rigidbody.AddForce(movement*speedAc);
			
			
			
			c.rigidbody.AddTorque(movement*50f);
			}
			
		}
		
		//find out if we need to change the scene
		if(Input.GetKeyDown(KeyCode.Escape)){
			Chartboost.showMoreApps(CBLocation.Default);
		}
		
		// Only the first touch, and only as it begins, so one tap gives one action.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Vector3 touch = Input.GetTouch(0).position;
			
		    // Construct a ray from the current mouse coordinates
        	Ray ray = Camera.main.ScreenPointToRay(touch);
        	RaycastHit hit = new RaycastHit();
			
			
			Color freezeColor = Color.gray;
			
			if(Physics.Raycast(ray,out hit))
		    {
				
				//global touch registery	
				string colliderHit = hit.collider.name;
				string colliderTag = hit.collider.tag;
				print ("hit Tag: "+hit.collider.tag); //get the tag of the hit dice and see what to do... 
				
				//if dice
				if(colliderTag.Equals("dice"))
				{
					
					// A free die opens its menu 0.3 s later through Invoke, which names the method
					// by string, so renaming CreateMyInstance stops the menu appearing. A frozen
					// die opens its menu at once below.
					if(!hit.collider.gameObject.renderer.material.color.Equals(freezeColor))
						{
							Invoke("CreateMyInstance", 0.3f);

							string roller = hit.collider.gameObject.name;
						
							// The selection is kept only as the object's name. Roll, Freeze,
							// Delete, UnFreeze and the colour buttons find the die again with
							// GameObject.Find.
							PlayerPrefs.SetString("Selected", roller);
						}
						else
						{
							popupInstanceFrozen = Instantiate(Resources.Load("PopupMenuFrozen"), menuPosition, Quaternion.identity) as GameObject;
							
							string roller = hit.collider.gameObject.name;
							PlayerPrefs.SetString("Selected", roller);
						}

				}
				print("hit: "+hit.collider);
				print ("hit name: "+colliderHit);
				
				//main menu buttons
				
			if(colliderHit.Equals("ChangeColor"))
			{
				print ("hit name: "+colliderHit);
				popupInstance.transform.Translate(Vector3.up*50);
				Destroy(popupInstance);
				
				popupColorInstance = Instantiate(Resources.Load("ColorSelector"), colorMenuPosition, Quaternion.identity) as GameObject;
			}
			
			if(colliderHit.Equals("Roll"))
			{
				print ("hit name: "+colliderHit);
				string roller = PlayerPrefs.GetString("Selected");
				GameObject chosen = GameObject.Find(roller);
				Destroy(popupInstance);
				popup1Present = 0;
				
				// The second branch uses ForceMode.Acceleration, so its upward push ignores the
				// die's mass.
				int i = Random.Range(1,3);
				
				if(i == 1)
				{
					chosen.rigidbody.AddForce(Vector3.up *Random.Range(300, 3000));
					chosen.rigidbody.AddForce(Vector3.forward * Random.Range(300, 3000));
					chosen.rigidbody.AddTorque(Vector3.forward * Random.Range(300, 1000));
					chosen.rigidbody.AddTorque(Vector3.right * Random.Range(300, 1000));
				}
				else if (i == 2)
				{
					chosen.rigidbody.AddForce(Vector3.up * Random.Range(300, 3000), ForceMode.Acceleration);
					chosen.rigidbody.AddForce(Vector3.back * Random.Range(300, 3000));
					chosen.rigidbody.AddTorque(Vector3.back * Random.Range(300, 1000));
					chosen.rigidbody.AddTorque(Vector3.left * Random.Range(300, 1000));
				}
			}
			
			
			if(colliderHit.Equals("Freeze"))
			{
				print ("hit name: "+colliderHit);
				string roller = PlayerPrefs.GetString("Selected");
				GameObject chosen = GameObject.Find(roller);
				// Gray is what Update and the tap handler read as frozen. FreezeAll also stops
				// tilt and collisions from moving the die.
				chosen.renderer.material.color = Color.gray;//Color freeze
				chosen.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				Destroy(popupInstance);
				popup1Present = 0;
			}
			
			if(colliderHit.Equals("Delete"))
			{
				print ("hit name: "+colliderHit);
				string roller = PlayerPrefs.GetString("Selected");
				GameObject chosen = GameObject.Find(roller);
				
				Destroy(popupInstance);
				popup1Present = 0;
				Destroy(chosen);
				DestroyImmediate(popupInstance);
			}
			
			//Frozen menu buttons
			if(colliderHit.Equals("UnFreeze"))
			{
				print ("hit name: "+colliderHit);
				string roller = PlayerPrefs.GetString("Selected");
				GameObject chosen = GameObject.Find(roller);
				chosen.renderer.material.color = Color.white;
				chosen.rigidbody.constraints = RigidbodyConstraints.None;
				Destroy(popupInstanceFrozen);
			}
			
			//cancel buttons both
			if(colliderHit.Equals("Cancel"))
			{
				Destroy(popupInstance);
			}
			if(colliderHit.Equals("CancelFrozen"))
			{
				Destroy(popupInstanceFrozen);
			}
			
			
			//Color choosing buttons
			if(colliderHit.Equals("blue"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				// Colour buttons map to fixed slots: blue 0, green 1, purple 2, red 3, white 5,
				// multi 6. diceTexture therefore needs at least 7 entries.
				chosen.renderer.material.mainTexture = diceTexture[0];
			}
			if(colliderHit.Equals("green"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				chosen.renderer.material.mainTexture = diceTexture[1];
			}
			if(colliderHit.Equals("purple"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				chosen.renderer.material.mainTexture = diceTexture[2];
			}
			if(colliderHit.Equals("red"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				chosen.renderer.material.mainTexture = diceTexture[3];
			}
			if(colliderHit.Equals("white"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				chosen.renderer.material.mainTexture = diceTexture[5];
			}
			if(colliderHit.Equals("multi"))
			{
				string roller = PlayerPrefs.GetString("Selected");//captures the dice we previous clicked on
				GameObject chosen = GameObject.Find(roller);
				
				print ("Retreived Collider: "+chosen); //does the dice we click on have a different name in here
				print ("hit name: "+colliderHit);
				Destroy(popupColorInstance);
				Destroy(popupInstance);
				chosen.renderer.material.mainTexture = diceTexture[6];
			}
			
			
			if(colliderHit.Equals("btnRollAll"))
			{
				print ("No. of Die: "+retrievedNumberOfDie);
				// Skips dice that were deleted, so their names leave gaps without throwing.
				for(int i = 0; i < retrievedNumberOfDie; i ++)
			        	{
							GameObject all = GameObject.Find("dice"+i);
							print ("Tag found: "+all);
							if(all == null)
								continue;
							
							int i2 = Random.Range(1,3);
				
							if(i2 == 1)
							{
								all.rigidbody.AddForce(Vector3.up *Random.Range(300, 3000));
								all.rigidbody.AddForce(Vector3.forward * Random.Range(300, 3000));
								all.rigidbody.AddTorque(Vector3.forward * Random.Range(300, 1000));
								all.rigidbody.AddTorque(Vector3.right * Random.Range(300, 1000));
							}
							else if (i2 == 2)
							{
								all.rigidbody.AddForce(Vector3.up * Random.Range(300, 3000), ForceMode.Acceleration);
								all.rigidbody.AddForce(Vector3.back * Random.Range(300, 3000));
								all.rigidbody.AddTorque(Vector3.back * Random.Range(300, 1000));
								all.rigidbody.AddTorque(Vector3.left * Random.Range(300, 1000));
							}
					
						}
			}
			
			if(colliderHit.Equals("btnSettings"))
			{
				print ("hit name: "+colliderHit);
				
				// Scenes are loaded by build index: 2 is settings, 4 is help.
				Application.LoadLevel(2);
			}
			
			if(colliderHit.Equals("btnHelp"))
			{
				print ("hit name: "+colliderHit);
				Application.LoadLevel(4);
			}
			
			if(colliderHit.Equals("btnQuit"))
			{
				print ("hit name: "+colliderHit);
				
				// Quit does the same as the back key above.
				Chartboost.showMoreApps(CBLocation.Default);
			}
				
				
   			}//close click
		}//close if touch
	}//close update
	
	
	
	void OnCollisionEnter(Collision col)
	{	
		// Both sounds play at one fixed point, not where the hit happened.
		if(col.gameObject.tag == "wall")		
			AudioSource.PlayClipAtPoint(snd, new Vector3(5,1,2));
		
		if(col.gameObject.tag == "dice")		
			AudioSource.PlayClipAtPoint(dice2dice, new Vector3(5,1,2));
	
	}
	
	void OnTriggerExit(Collider col) 
	{
		
	}
	

}
