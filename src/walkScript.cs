using UnityEngine;

/// <summary>
/// Only vertical movement: Up keeps x velocity and sets y to m_MaxSpeed.
/// </summary>
public class walkScript : MonoBehaviour
{
	public Rigidbody2D m_Rigidbody;

	public Animator walkingFeet;

	[SerializeField]
	private float m_MaxSpeed = 10f; //how fast you walk

	void Start ()
	{
		// Replaces any Animator set in the Inspector with the one on this object.
		walkingFeet = gameObject.GetComponent<Animator> (); //walking legs object
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey (KeyCode.UpArrow)) { //walk forwards
			m_Rigidbody.velocity = new Vector2 (m_Rigidbody.velocity.x, m_MaxSpeed);
			walkingFeet.SetBool ("isWalking", true); //and animate those legs
			Debug.Log ("it happen");
		}

		// Releasing Up stops the body completely, including any sideways velocity.
		if (Input.GetKeyUp (KeyCode.UpArrow)) { //once you realize you're done walking, stop visuals for legs
			m_Rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f); 
			walkingFeet.SetBool ("isWalking", false);
		}
	}
}
