/*
 * Plays the game through Game.Load and Game.Keys as the console start does, then checks the scene
 * through GameObject.Find, the texts and Game.Screen. Play reloads the scene, so no state carries
 * over from an earlier test, and then feeds its lines in order. Each later Game.Keys call first
 * lets go of the key the line before held, so a test goes on from where the last line left it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the static scene, never run in parallel.
public class GameTests
{
	static GameObject Feets => GameObject.Find ("My Feets");

	static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	static void Play (params string[] lines)
	{
		Game.Load ();
		foreach (string line in lines)
			Game.Keys (line);
	}

	[Fact]
	public void SpaceHidesTheTitle ()
	{
		Play ("space");
		// Find sees only active objects, so null means both were deactivated.
		Assert.Null (GameObject.Find ("Title"));
		Assert.Null (GameObject.Find ("Start Text"));
	}

	[Fact]
	public void UpWalksAtMaxSpeedAndLettingGoStops ()
	{
		Play ("space", "up 1");
		// "up 1" runs one frame that lets go of space, then 32 frames of 1/32 s with up held, so
		// 10 is one second at 10 units a second.
		Assert.Equal (10f, Feets.transform.localPosition.y, 3);
		Assert.True (Feets.GetComponent<Animator> ().GetBool ("isWalking"));
		Game.Keys ("wait 1");
		Assert.Equal (10f, Feets.transform.localPosition.y, 3);
		Assert.False (Feets.GetComponent<Animator> ().GetBool ("isWalking"));
	}

	[Fact]
	public void ConversationTypesLinesThenThePickedAnswer ()
	{
		// The conversation's 2 by 2 box at y 20 and the feet's 1 by 1 box overlap once the gap is
		// under 1.5, past y 18.5, which two seconds of walking reaches.
		Play ("space", "up 2", "wait 0.5");
		float stoppedAt = Feets.transform.localPosition.y;
		Assert.False (Feets.GetComponent<walkScript> ().enabled);
		Assert.NotNull (GameObject.Find ("Cover"));
		Assert.StartsWith ("Hey", Text ("Line"));
		Assert.NotEqual ("Hey, you there!", Text ("Line"));
		Assert.Contains ("talk x", Game.Screen ());

		Game.Keys ("wait 5");
		Assert.StartsWith ("Can", Text ("Line"));
		Game.Keys ("wait 7");
		Assert.Equal ("", Text ("Line"));
		Assert.Equal ("No, sorry.", Text ("Option Two"));
		Game.Keys ("down");
		Assert.Equal (0.833333f, GameObject.Find ("Arrow").transform.localPosition.y);
		Assert.Contains ("move x1", Game.Screen ());

		Game.Keys ("return");
		Assert.Contains ("select x1", Game.Screen ());
		Assert.Null (GameObject.Find ("Arrow"));
		Assert.Equal ("", Text ("Option Two"));
		Game.Keys ("wait 0.5");
		Assert.StartsWith ("Oh", Text ("Line"));
		Game.Keys ("wait 4");
		Assert.Equal ("", Text ("Line"));
		Assert.Null (GameObject.Find ("Cover"));
		Assert.True (Feets.GetComponent<walkScript> ().enabled);
		Assert.Equal (stoppedAt, Feets.transform.localPosition.y);
	}

	[Fact]
	public void ReturnWithNoOptionPickedKeepsTheChoice ()
	{
		Play ("space", "up 2", "wait 12", "return", "wait 5");
		Assert.Equal ("", Text ("Line"));
		Assert.Equal ("Yes, I can.", Text ("Option One"));
		Assert.False (Feets.GetComponent<walkScript> ().enabled);
		foreach (string line in new[] { "up", "return", "wait 5" })
			Game.Keys (line);
		Assert.Null (GameObject.Find ("Cover"));
		Assert.True (Feets.GetComponent<walkScript> ().enabled);
	}

	[Fact]
	public void WalkingIntoTheEndShowsTheCredits ()
	{
		Play ("space");
		Assert.Null (GameObject.Find ("Credits"));
		// The README's example input.
		foreach (string line in new[] { "up 2", "wait 12", "down", "return", "wait 5", "up 3" })
			Game.Keys (line);
		Assert.NotNull (GameObject.Find ("Black Cover"));
		Assert.NotNull (GameObject.Find ("Credits"));
	}
}
