// The host: Unity's part outside Unity. Starts the game in scene 0 and turns typed commands,
// a line each, into taps, keys, clicks and contacts; each of those runs one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		Host.Start ();
		string line;
		// The loop ends at end of input, or once Engine.HasQuit is true; that flag is checked
		// before each read, so a command that quits stops the next read.
		while (!Engine.HasQuit && (line = Console.ReadLine ()) != null) {
			Host.Run (line);
		}
	}
}

/// <summary>
/// Each command that touches the game runs at least one engine frame. Trigger pairs made by "enter"
/// stay in contacts and get OnTriggerStay2D every frame until "exit", or until either object leaves
/// the scene.
/// </summary>
public static class Host {

	// Colliders that have entered a trigger and stay in it: (trigger, other).
	static readonly List<(GameObject, GameObject)> contacts = new List<(GameObject, GameObject)> ();

	public static void Start () {
		// Set before Engine.Start so the engine has the scene builder when it starts; contacts is
		// static, so pairs left from an earlier Start are cleared too.
		Engine.BuildScene = Scenes.Build;
		contacts.Clear ();
		Engine.Start ();
	}

	public static void Run (string line) {
		// Splits off the first word as the command, and the rest, trimmed, is one argument: "enter
		// Ball Coin" gives command "enter" and argument "Ball Coin".
		string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : "";
		string argument = words.Length > 1 ? words [1].Trim () : "";
		switch (command) {
		case "":
			return;
		// Commands that act on objects pass their action to Frame so it runs inside the frame,
		// then return so the Frame call after the switch is skipped.
		case "click":
			Frame (() => Click (argument));
			return;
		case "tap":
			Input.Tap ();
			break;
		case "key":
			// The name must be a KeyCode member as written, for instance "Space"; an unknown name
			// prints a message and runs no frame.
			if (!Enum.TryParse (argument, out KeyCode key)) {
				Console.WriteLine ("no key " + argument);
				return;
			}
			Input.PressKey (key);
			break;
		case "bounce":
			Frame (Bounce);
			return;
		case "enter":
		case "exit":
			Frame (() => Contact (command == "enter", argument));
			return;
		case "wait":
			if (!float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				Console.WriteLine ("wait takes seconds");
				return;
			}
			// Runs round(seconds / FrameTime) frames in all, counting the one after the switch: a
			// count of 3 loops twice, and a count of 1, 0 or less still runs that one frame.
			for (int i = (int)Math.Round (seconds / Engine.FrameTime); i > 1; i--) {
				Frame ();
			}
			break;
		case "show":
			Show (argument);
			return;
		default:
			Console.WriteLine ("unknown command " + command + " (click, tap, key, bounce, enter, exit, wait, show)");
			return;
		}
		Frame ();
	}

	static void Frame (Action input = null) {
		Engine.Frame (() => {
			input?.Invoke ();
			// Drops pairs whose trigger or other object is destroyed or inactive, with no exit
			// message, before the stay messages go out.
			contacts.RemoveAll (c => !InScene (c.Item1) || !InScene (c.Item2));
			foreach ((GameObject trigger, GameObject other) in contacts.ToList ()) {
				Touch ("OnTriggerStay2D", trigger, other);
			}
		});
	}

	static bool InScene (GameObject go) => Engine.Objects.Contains (go) && go.activeInHierarchy;

	/// <summary>
	/// A missing object was already reported by Find; an object that is there fires only through an
	/// enabled, interactable Button.
	/// </summary>
	static void Click (string name) {
		GameObject go = Find (name);
		Button button = go == null ? null : go.GetComponent<Button> ();
		if (button != null && button.enabled && button.interactable) {
			button.onClick.Invoke ();
		} else if (go != null) {
			Console.WriteLine (name + " can't be clicked");
		}
	}

	// The ball lands on the plate nearest it in x, or falls where that plate is a gap or has dropped.
	static void Bounce () {
		GameObject ball = Find ("Ball");
		// Picks the active Plate nearest the ball in x; with no ball the ordering uses x 0, and
		// the method then returns.
		Plate plate = Engine.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Plate> ()).Where (p => p != null)
			.OrderBy (p => Math.Abs (p.transform.position.x - (ball?.transform.position.x ?? 0f))).FirstOrDefault ();
		if (ball == null || plate == null) {
			return;
		}
		if (!plate.GetComponentInChildren<Collider2D> ().enabled || plate.GetComponent<Rigidbody2D> ().bodyType == RigidbodyType2D.Dynamic) {
			// Dropping to fallHeight - 1 (-4 for the -3 the game scene sets) puts the ball under
			// fallHeight, which BallControls.Update treats as the end of the round.
			ball.transform.position = new Vector3 (ball.transform.position.x, ball.GetComponent<BallControls> ().fallHeight - 1f, 0f);
			Console.WriteLine ("the ball falls through");
		} else {
			plate.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (ball));
			Console.WriteLine ("the ball bounces on plate " + plate.plateIndex + ": " + plate.state);
		}
	}

	static void Contact (bool enter, string argument) {
		string[] names = argument.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (names.Length != 2) {
			Console.WriteLine ("enter and exit take two objects: the trigger, then the other");
			return;
		}
		GameObject trigger = Find (names [0]);
		// The other object is looked up only when the trigger was found, so a missing name gives
		// one message, not two.
		GameObject other = trigger == null ? null : Find (names [1]);
		if (other == null) {
			return;
		}
		if (enter) {
			// Add allows duplicates, which then get two stay messages a frame; Remove takes out
			// only one.
			contacts.Add ((trigger, other));
			Touch ("OnTriggerEnter2D", trigger, other);
		} else {
			contacts.Remove ((trigger, other));
			Touch ("OnTriggerExit2D", trigger, other);
		}
	}

	static void Touch (string message, GameObject trigger, GameObject other) {
		// Each side gets the message with the other side's Collider2D.
		trigger.SendMessage (message, other.GetComponent<Collider2D> ());
		other.SendMessage (message, trigger.GetComponent<Collider2D> ());
	}

	static GameObject Find (string name) {
		GameObject go = GameObject.Find (name);
		if (go == null) {
			Console.WriteLine ("no object " + name + " on screen");
		}
		return go;
	}

	// What the screen shows of an object, active or not.
	static void Show (string name) {
		// Unlike Find, this also reaches inactive objects; sorting on !activeInHierarchy puts an
		// active object of the same name first.
		GameObject go = Engine.Objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ();
		if (go == null) {
			Console.WriteLine ("no object " + name);
			return;
		}
		var parts = new List<string> { go.activeInHierarchy ? "active" : "inactive" };
		foreach (Component c in go.GetComponents<Component> ()) {
			string off = c is Behaviour b && !b.enabled ? " (off)" : "";
			switch (c) {
			case Text text:
				parts.Add ("text \"" + text.text + "\"" + off);
				break;
			case Image image:
				parts.Add ("image " + (image.sprite == null ? "none" : image.sprite.name) + off);
				break;
			case Button button:
				parts.Add ("button" + (button.interactable ? "" : " not interactable") + off);
				break;
			case Animator animator:
				parts.Add ("animator [" + string.Join (" ", animator.triggers.Concat (animator.bools.Select (p => p.Key + "=" + p.Value))) + "]" + off);
				break;
			case ScrollRect scroll:
				parts.Add ("scroll " + scroll.horizontalNormalizedPosition.ToString ("0.##", CultureInfo.InvariantCulture) + off);
				break;
			case AudioSource audio:
				parts.Add ("volume " + audio.volume.ToString ("0.##", CultureInfo.InvariantCulture) + off);
				break;
			case Collider2D collider:
				parts.Add ("at " + go.transform.position + off);
				break;
			}
		}
		// Every shown object is taken to have a RectTransform; the anchored position is listed
		// only when it is not (0, 0).
		Vector2 anchored = go.GetComponent<RectTransform> ().anchoredPosition;
		if (anchored.x != 0f || anchored.y != 0f) {
			parts.Add ("anchored at " + anchored);
		}
		Console.WriteLine (name + ": " + string.Join (", ", parts));
	}
}
