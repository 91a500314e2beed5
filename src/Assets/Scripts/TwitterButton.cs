/*
 * Logs a MainMenu analytics event on each press, but opens the Twitter page only while the
 * GameController is in the MainMenu or GameOver state.
 */
using UnityEngine;
using System.Collections.Generic;

public class TwitterButton : GUIButton {

	private GameController gameCont;

	// Use this for initialization
	public override void Start () {
		// base.Start must run first, because it is what finds the GameController copied on the
		// next line.
		base.Start ();
		gameCont = gameController;
	}
	
	public override void ButtonPressed() {

		Dictionary<string, object> p = new Dictionary<string, object> ();		
		p.Add ("PressedTwitterButton", 1);
		UnityEngine.Analytics.Analytics.CustomEvent ("MainMenu", p);

		if (gameCont.currentState == GameController.GameState.MainMenu || gameCont.currentState == GameController.GameState.GameOver) {

			//open twitter page
			Application.OpenURL ("https://twitter.com/examplestudiogames");
		}
	}

}
