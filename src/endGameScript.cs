using UnityEngine;

/// <summary>
/// Reaching this trigger shows the cover and credits; both objects must start inactive.
/// </summary>
public class endGameScript : MonoBehaviour
{
	public GameObject blackPlane;
	public GameObject endText;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter2D () //end scene
	{
		blackPlane.SetActive (true); //screen cover
		endText.SetActive (true); //your credits
	}
}
