using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Trigger that plays the sayThis lines in order, then lets the player pick one of two replies with
/// the arrow keys and Return, and shows the matching answer.
/// </summary>
public class convoTriggerScript : MonoBehaviour
{
	private const float WAIT_TIME = 0.1f; //delay for talking

	public Text textStuff; //thing that writes text

	public string[] sayThis; //dialog string

	public int lineNumber = 0; //which line you're on

	public string answerWordsOne; //answer one for each option
	public string answerWordsTwo;

	public Color yeahICan;

	private walkScript moveScript;

	private Rigidbody2D myFeetsBody;

	public GameObject backgroundPlane; //screen cover during conversation

	private Animator myFeetsAnimate; //legs

	private AudioSource myAudioSource; //my audio

	public AudioClip talkSound; //talking sound effect
	public AudioClip moveSound; //moving sound effect
	public AudioClip selectSound; //selecting answer sound effect

	public Text optionOneText; //text for options during convo
	public Text optionTwoText;

	public string optionOne; //text of each option
	public string optionTwo;

	public bool doneTalking = false; //check if you are done talking

	public bool chooseOptionOne = false; //check if you are choosing option one
	public bool chooseOptionTwo = false; //check if you are choosing option two

	public GameObject myArrow; //arrow to select option

	private Vector3 arrowPosOne; //should be option one pos
	private Vector3 arrowPosTwo; //should be option two pos

	// Use this for initialization
	void Start ()
	{
		myAudioSource = GameObject.Find ("Game Manager").GetComponent<AudioSource> ();
		moveScript = GameObject.Find ("My Feets").GetComponent<walkScript> ();
		myFeetsBody = GameObject.Find ("My Feets").GetComponent<Rigidbody2D> ();
		myFeetsAnimate = GameObject.Find ("My Feets").GetComponent<Animator> ();
		backgroundPlane.SetActive (false);
		myArrow.SetActive (false);

		arrowPosOne = new Vector3 (-18.53333f, 5.0f, -8.0f);
		arrowPosTwo = new Vector3 (-18.53333f, 0.833333f, -8.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This runs every frame while a choice is pending, so the arrow, cover and option text are
		// reset each frame until Return picks an option.
		if (doneTalking) { //when conversation is over
			lineNumber = 0; //and sets line number to the beginning
			myArrow.SetActive (true); //you can access the arrow
			backgroundPlane.SetActive (true); //and re-enable the screen cover when making choice
			moveScript.enabled = false; //and disable movement controls for player to choose a valid response

			optionOneText.text = optionOne; //also set the option text
			optionTwoText.text = optionTwo;

			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				myArrow.transform.localPosition = arrowPosOne; //option 1 position
				myAudioSource.PlayOneShot (moveSound);
				chooseOptionOne = true;
				chooseOptionTwo = false;
			}

			if (Input.GetKeyDown (KeyCode.DownArrow)) {
				myArrow.transform.localPosition = arrowPosTwo; //option 2 position
				myAudioSource.PlayOneShot (moveSound);
				chooseOptionOne = false;
				chooseOptionTwo = true;
			}
		}

		// Checked outside the doneTalking block, so Return also plays the select sound and clears
		// the option text during the dialog or while walking; an answer is written only if an
		// option was picked first.
		if (Input.GetKeyDown (KeyCode.Return)) { //choosing the option
			
			myAudioSource.PlayOneShot (selectSound);

			doneTalking = doneTalking && !chooseOptionOne && !chooseOptionTwo; //no longer done talking once an option is picked

			myArrow.SetActive (false); //disable arrow object and option text
			optionOneText.text = string.Empty; 
			optionTwoText.text = string.Empty;

			// With neither flag set, no answer runs and the choice comes back on the next frame.
			if (chooseOptionOne) { //player chose option one
				StartCoroutine (WriteAnswerText (textStuff, answerWordsOne, WAIT_TIME));
				chooseOptionOne = false; //and you are no longer making that choice
			}

			if (chooseOptionTwo) { //player chose option two
				StartCoroutine (WriteAnswerText (textStuff, answerWordsTwo, WAIT_TIME));
				chooseOptionTwo = false; //and you are no longer making that choice
			}
		}
	}

	/// <summary>
	/// Fires for any collider entering, and each entry starts a new chain that continues from the
	/// current lineNumber.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) //something entered the trigger
	{
		Debug.Log ("triggered");
		backgroundPlane.SetActive (true);
		moveScript.enabled = false; //disable walking script (cannot walk during convo)
		myFeetsAnimate.SetBool ("isWalking", false); //disable walking legs object
		myFeetsBody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);

		StartCoroutine (SayTheThings ());
	}

	/// <summary>
	/// With WAIT_TIME 0.1 a 30-letter line takes about 3 s, then stays up 3 s more before it is
	/// cleared.
	/// </summary>
	IEnumerator WriteText (Text obj, string text, float speed) //conversation coroutine
	{
		char[] letters = text.ToCharArray ();

		for (int i = 0; i < letters.Length; i++) { //writes the whole dialog string character by character
			obj.text = obj.text + letters [i];
			myAudioSource.PlayOneShot (talkSound);
			yield return new WaitForSeconds (speed);
		}
		yield return new WaitForSeconds (3.0f); //wait a bit before going to next string line and clear it
		obj.text = string.Empty;

		StartCoroutine (SayTheThings ()); //and then go to next dialog string
	}

	/// <summary>
	/// Each call shows one line and bumps lineNumber; WriteText restarts this after its pause, so
	/// the lines chain until the array runs out. An empty sayThis goes straight to the choice.
	/// </summary>
	IEnumerator SayTheThings () //countdown for the dialog array
	{
		yield return null; //empty return
		// Movement is enabled here, but Update turns it off again on the next frame while
		// doneTalking is set.
		if (lineNumber >= sayThis.Length) { //once its done displaying all dialog
			backgroundPlane.SetActive (false); //disable the screen cover
			moveScript.enabled = true; //and movement controls are allowed again
			doneTalking = true; //and make it so it allows you to select an option
			yield return null;
		} else {
			StartCoroutine (WriteText (textStuff, sayThis [lineNumber], WAIT_TIME)); //else write the next line
			lineNumber++; //keep going through the lines
		}
	}

	/// <summary>
	/// Same letter-by-letter writing as WriteText, but it ends the exchange instead of starting the
	/// next line.
	/// </summary>
	IEnumerator WriteAnswerText (Text obj, string text, float speed) //coroutine for the answer to your dialog option
	{
		char[] letters = text.ToCharArray ();

		for (int i = 0; i < letters.Length; i++) { //writes character by character
			obj.text = obj.text + letters [i];
			myAudioSource.PlayOneShot (talkSound);
			yield return new WaitForSeconds (speed);
		}
		yield return new WaitForSeconds (3.0f); //wait a bit for the player to read the answer
		obj.text = string.Empty; //clear string and enable player movement again
		backgroundPlane.SetActive (false); //and get rid of the screen cover
		moveScript.enabled = true;
	}
}
