/*
 * Shows the game settings screen, drawn with the immediate-mode GUI on a 320x480 virtual canvas
 * that is scaled to the real screen through mainScene.scale. Start hides the AdMob banner and
 * copies the stored dice count, volume and texture indices from PlayerPrefs into fields. OnGUI
 * then edits those fields in memory every frame. Only the Save button writes them back and flushes
 * PlayerPrefs, and it then shows a Chartboost interstitial.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {
	
	public string stringToEdit;
	public int stringToEditAsInt;
	/// <summary>
	/// Static, so the count keeps its value across scene loads for as long as the app runs.
	/// </summary>
	public static int numberOfDie;
	
	public float audioSliderValue;
	
	public int selGridInt;
	public int bgSelGridInt;
	
	public Texture[] textureForBtn;
	public Texture[] textureForBgBtn;

	// Use this for initialization
	void Start () {
        AdmobAds.bannerView.Hide();
		// Relies on mainScene.IsFirstRun having stored defaults; a missing key reads as 0, as
		// BgTextureIndex does until the first save.
		stringToEditAsInt = PlayerPrefs.GetInt("NumberOfDie");
		stringToEdit = stringToEditAsInt.ToString();
		
		audioSliderValue = PlayerPrefs.GetFloat("Audio");
		selGridInt = PlayerPrefs.GetInt("TextureIndex");
		bgSelGridInt = PlayerPrefs.GetInt("BgTextureIndex");
		
		numberOfDie = PlayerPrefs.GetInt("NumberOfDie");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void  OnGUI (){
		// Screen.width is an int, but dividing by a float gives a fractional ratio. For example, a
		// 640x960 screen gives a scale of (2, 2, 1).
		mainScene.scale.x = Screen.width / mainScene.originalWidth;
    	mainScene.scale.y = Screen.height / mainScene.originalHeight;
  
    	mainScene.scale.z = 1;
    	Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, mainScene.scale);
		
		// Every Rect below is in 320x480 canvas units inside this group.
		GUI.BeginGroup(new Rect(0.0f, 0.0f, mainScene.originalWidth,mainScene.originalHeight));	
	
		GUI.Box(new Rect(0, 0, mainScene.originalWidth,mainScene.originalHeight),"Game Settings");
	
		GUI.Label(new Rect(10,45,100,30),"Number of Dice: ");
		if(GUI.Button( new Rect(110,40,40,30),"-"))
		{
			// Together with the +20 check below, this keeps the count in the range 1 to 20.
			if(numberOfDie > 1)
			{
				numberOfDie-- ;
				stringToEdit = numberOfDie.ToString();
			}
		}
		
		// A two-character limit fits the largest count, 20.
		stringToEdit = GUI.TextField(new Rect(155,40,40,30), stringToEdit, 2);
		
		if(GUI.Button( new Rect(200,40,40,30),"+"))
		{
			if(numberOfDie < 20)
			{
				numberOfDie++ ;
				stringToEdit = numberOfDie.ToString();
			}
		}
		
		GUI.Label(new Rect(10,80,100,30),"Volume:");
		audioSliderValue = GUI.HorizontalSlider(new Rect(66,85,170,30),audioSliderValue,0.0f,1.0f);
		// Volume is applied live, so leaving without Save keeps it for the session but does not
		// store it.
		AudioListener.volume = audioSliderValue;
		GUI.Label(new Rect(66,100,50,30),"Min");
		GUI.Label(new Rect(205,100,50,30),"Max");
		
		
		GUI.Label(new Rect(10,140,100,30),"Dice Color:");
		
		// Five columns; the result is an index into textureForBtn.
		selGridInt = GUI.SelectionGrid(new Rect(10, 170, 260, 100), selGridInt, textureForBtn, 5);
		
		GUI.Label(new Rect(10,280,100,30),"Background:");
		bgSelGridInt = GUI.SelectionGrid(new Rect(10, 300, 300, 48), bgSelGridInt, textureForBgBtn, 6);
		
		if(GUI.Button(new Rect(10,355,80,30),"Save"))
		{
			
			PlayerPrefs.SetInt("NumberOfDie",numberOfDie);
			PlayerPrefs.SetFloat("Audio",audioSliderValue);

			// Only indices 0 to 6 are written; any other value leaves the stored TextureIndex
			// unchanged.
			switch (selGridInt){
			
				case 0:
					PlayerPrefs.SetInt("TextureIndex",0);
					break;
				case 1:
					PlayerPrefs.SetInt("TextureIndex",1);
					break;
				case 2:
					PlayerPrefs.SetInt("TextureIndex",2);
					break;
				case 3:
					PlayerPrefs.SetInt("TextureIndex",3);
					break;
				case 4:
					PlayerPrefs.SetInt("TextureIndex",4);
					break;
				case 5:
					PlayerPrefs.SetInt("TextureIndex",5);
					break;
				case 6:
					PlayerPrefs.SetInt("TextureIndex",6);
					break;
				default:
					break;
			}
			
			// The same rule applies here: an index outside 0 to 6 keeps the previous
			// BgTextureIndex.
			switch (bgSelGridInt){
			
				case 0:
					PlayerPrefs.SetInt("BgTextureIndex",0);
					break;
				case 1:
					PlayerPrefs.SetInt("BgTextureIndex",1);
					break;
				case 2:
					PlayerPrefs.SetInt("BgTextureIndex",2);
					break;
				case 3:
					PlayerPrefs.SetInt("BgTextureIndex",3);
					break;
				case 4:
					PlayerPrefs.SetInt("BgTextureIndex",4);
					break;
				case 5:
					PlayerPrefs.SetInt("BgTextureIndex",5);
					break;
				case 6:
					PlayerPrefs.SetInt("BgTextureIndex",6);
					break;
				default:
					break;
			
			
			}
			
			
			PlayerPrefs.Save();
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		if(GUI.Button(new Rect(10,395,150,30),"Change Dice Size"))
		{
			// Loads the scene at build index 3 without saving pending edits.
			Application.LoadLevel(3);
		}
		// The group must be closed before the matrix is restored, or later GUI calls would stay
		// scaled.
		GUI.EndGroup();
		GUI.matrix = svMat; // restore matrix
	}
	
}
