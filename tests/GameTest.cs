using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the example host afresh in the main menu, with empty PlayerPrefs, and fails
// on any exception that the stand-in printed.
public abstract class GameTest : IDisposable {

	readonly StringWriter output = new StringWriter ();

	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		GameController.unlockedCharacters = new[] { "", "", "", "", "" };
		StandInStore.Paid.Clear ();
		HZIncentivizedAd.ClosedEarly = false;
		Console.SetOut (output);
		Host.Start ();
	}

	public void Dispose () {
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		Assert.DoesNotContain ("Exception", output.ToString ());
	}

	// Runs the host's commands and gives what they printed.
	protected string Play (params string[] commands) {
		int start = output.GetStringBuilder ().Length;
		foreach (string command in commands) {
			Host.Run (command);
		}
		return output.ToString ().Substring (start);
	}

	// Launches the program afresh with these commands as its input and gives what it printed.
	protected string Launch (params string[] commands) {
		int start = output.GetStringBuilder ().Length;
		Console.SetIn (new StringReader (string.Join ("\n", commands)));
		Program.Main ();
		return output.ToString ().Substring (start);
	}

	protected static GameObject Object (string name) => Engine.Objects.First (o => o.name == name);
	protected static string TextOf (string name) => Object (name).GetComponent<Text> ().text;
	protected static int Scene => SceneManager.GetActiveScene ().buildIndex;
	protected static GameController Controller => Object ("GameController").GetComponent<GameController> ();
	protected static List<Plate> Plates => Engine.Objects.Select (o => o.GetComponent<Plate> ()).Where (p => p != null).ToList ();

	protected void StartRound () => Play ("click PlayButton", "tap");

	// Bounces until the ball has fallen through.
	protected string Die () {
		string printed = "";
		for (int i = 0; i < 10 && Controller.currentState != GameController.GameState.GameOver; i++) {
			printed += Play ("bounce");
		}
		return printed + Play ("wait 0.1");
	}
}
