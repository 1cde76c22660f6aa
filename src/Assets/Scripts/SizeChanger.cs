/*
 * Lets the player resize the dice with a slider and stores the chosen uniform scale. Start reads
 * the saved Scale, finds the object tagged "dice", applies the scale to all three axes and spins
 * the dice with two torques. OnGUI rescales the dice only when a control changed this frame. Save
 * stores and flushes the value, then loads scene 1.
 */
using UnityEngine;

public class SizeChanger : MonoBehaviour {
	
    private GameObject dice;
	private float objScale;
	private float sizeSliderValue;
	
	// Use this for initialization
	void Start () {
	
		objScale = PlayerPrefs.GetFloat("Scale");
		sizeSliderValue = PlayerPrefs.GetFloat("Scale");
		
		
		// A scene without an object tagged "dice" leaves this null, and the next line then throws.
		dice = GameObject.FindGameObjectWithTag("dice");	
        dice.transform.localScale = new Vector3(objScale,objScale,objScale);

       dice.rigidbody.AddTorque(Vector3.right * 100);
        dice.rigidbody.AddTorque(Vector3.up * 100);

	}
	
	// Update is called once per frame
	void Update () {
	}
	 void  OnGUI (){
		
		mainScene.scale.x = Screen.width / mainScene.originalWidth;
    	mainScene.scale.y = Screen.height / mainScene.originalHeight;
  
    	mainScene.scale.z = 1;
    	Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, mainScene.scale);
		
        // The range runs from 50 to 300; the first-run default is 100.
        objScale = GUI.HorizontalSlider(new Rect(10,320,250,40),objScale,50.0f,300f);
		
		if(GUI.changed)
		{
			dice.transform.localScale = new Vector3(objScale,objScale,objScale);
			
		}
		
		GUI.contentColor = Color.black;
		GUI.Label(new Rect(10,335,50,30),"Small");
		GUI.Label(new Rect(220,335,50,30),"Large");
		
		if(GUI.Button(new Rect(10,360,80,30),"Save"))
		{
			PlayerPrefs.SetFloat("Scale",objScale);
			
			PlayerPrefs.Save();
			
			
			Application.LoadLevel(1);
		}
		
		GUI.matrix = svMat; // restore matrix
	 }
}
