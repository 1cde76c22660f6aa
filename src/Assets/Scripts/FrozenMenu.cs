using UnityEngine;

/// <summary>
/// Both fields are private and unset here, so no other script reads them.
/// </summary>
public class FrozenMenu : MonoBehaviour {

	//dieSelect screen
	string selectedDiceName;
	GameObject selectedDice;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
