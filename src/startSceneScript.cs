using UnityEngine;

/// <summary>
/// Title screen cover that hides itself and the start text when Space is pressed.
/// </summary>
public class startSceneScript : MonoBehaviour
{
	public GameObject startText;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Space)) { //start the scene
			startText.SetActive (false); //so you can get rid of the "Start" text
			this.gameObject.SetActive (false); //and get rid of the screen cover
		}
	}
}
