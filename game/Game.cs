// The start: does the engine's part for the scripts in src/. It loads the scene they expect, feeds them
// the keys read from standard input, one line a step, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	private const float STEP = 1f / 32; //one frame, in seconds

	private static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode> {
		{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "return", KeyCode.Return }, { "space", KeyCode.Space }
	};

	private static AudioSource sounds; //the Game Manager's
	private static GameObject[] shown; //what the screen can show

	static void Main ()
	{
		Load ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			// An empty line fails on words[0], an unknown key in the dictionary and a bad number
			// in float.Parse; each prints the usage and no screen.
			try {
				Keys (line);
			} catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("keys: up, down, return or space [SECONDS], or wait SECONDS");
				continue;
			}
			Console.WriteLine (Screen ());
		}
	}

	public static void Load ()
	{
		Engine.Load ();
		sounds = new AudioSource ();
		new GameObject ("Game Manager", sounds);
		Rigidbody2D body = new Rigidbody2D ();
		// The walk script gets the same body the engine moves, so the velocity it sets moves this
		// object.
		new GameObject ("My Feets", body, new Animator (), new Collider2D (), new walkScript { m_Rigidbody = body });
		GameObject startText = new GameObject ("Start Text");
		GameObject title = new GameObject ("Title", new startSceneScript { startText = startText });

		GameObject line = new GameObject ("Line", new Text ()), optionOne = new GameObject ("Option One", new Text ()), optionTwo = new GameObject ("Option Two", new Text ());
		GameObject cover = new GameObject ("Cover"), arrow = new GameObject ("Arrow");
		GameObject convo = new GameObject ("Conversation", new Collider2D { size = new Vector2 (2f, 2f) }, new convoTriggerScript {
			textStuff = line.GetComponent<Text> (), optionOneText = optionOne.GetComponent<Text> (), optionTwoText = optionTwo.GetComponent<Text> (),
			backgroundPlane = cover, myArrow = arrow,
			sayThis = new[] { "Hey, you there!", "Can you help me?" },
			optionOne = "Yes, I can.", optionTwo = "No, sorry.",
			answerWordsOne = "Thank you!", answerWordsTwo = "Oh, okay.",
			talkSound = new AudioClip { name = "talk" }, moveSound = new AudioClip { name = "move" }, selectSound = new AudioClip { name = "select" }
		});
		// Feets' 1x1 box meets this 2x2 one once |y - 20| < 1.5, so from y = 18.5 up.
		convo.transform.localPosition.y = 20f;

		GameObject blackPlane = new GameObject ("Black Cover"), credits = new GameObject ("Credits");
		// Inactive objects stay off the screen and out of GameObject.Find.
		blackPlane.SetActive (false); //both start inactive
		credits.SetActive (false);
		GameObject end = new GameObject ("End", new Collider2D { size = new Vector2 (2f, 2f) }, new endGameScript { blackPlane = blackPlane, endText = credits });
		end.transform.localPosition.y = 40f;

		shown = new[] { title, startText, cover, line, optionOne, optionTwo, arrow, blackPlane, credits };
	}

	// Feeds one line: a key held for SECONDS ("up 1.5") or pressed once ("space"), or "wait SECONDS".
	// The key stays held until the next line lets it go.
	public static void Keys (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode? key = words [0] == "wait" ? null : keyNames [words [0]];
		// "up 1.5" gives Round(1.5 * 32) = 48 frames; with no number, one frame.
		int frames = words.Length > 1 ? (int) Math.Round (float.Parse (words [1]) / STEP) : 1;

		// Only the sounds played for this line are listed.
		sounds.played.Clear ();
		// The release takes a frame of its own, so GetKeyUp fires and the same key on the next
		// line gives a fresh GetKeyDown.
		if (Input.held.Count > 0) { //let go of the key before
			Input.held.Clear ();
			Engine.Frame (STEP);
		}
		if (key != null)
			Input.held.Add (key.Value);
		// "wait 0" rounds to zero frames but still runs one.
		for (int i = Math.Max (frames, 1); i > 0; i--)
			Engine.Frame (STEP);
	}

	public static string Screen ()
	{
		GameObject feets = GameObject.Find ("My Feets");
		Vector3 at = feets.transform.localPosition;
		string screen = $"My Feets at ({at.x:0.00}, {at.y:0.00}), walking: {feets.GetComponent<Animator> ().GetBool ("isWalking")}, can walk: {feets.GetComponent<walkScript> ().enabled}\nshown:";
		foreach (GameObject o in shown.Where (o => o.activeSelf)) {
			Vector3 pos = o.transform.localPosition;
			screen += " " + o.name + (o.GetComponent<Text> () is Text text ? $" \"{text.text}\"" : "") + (o.name == "Arrow" ? $" at ({pos.x:0.00}, {pos.y:0.00})" : "") + ";";
		}
		// Clips are counted by name, in the order first played: "talk x3, move x1".
		return screen + "\nsounds: " + string.Join (", ", sounds.played.GroupBy (clip => clip.name).Select (g => $"{g.Key} x{g.Count ()}"));
	}
}
