/*
 * Logs a MainMenu analytics event and loads scene 1 when pressed. In any scene other than build
 * index 0, Awake enables, selects and highlights the button so keyboard or controller input can
 * activate it straight away.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PlayButton : GUIButton {
	// Use this for initialization
	void Awake () {

		// In scene 0 the button is left in whatever state the scene sets.
		if (SceneManager.GetActiveScene ().buildIndex != 0) {
			gameObject.GetComponent<Button>().enabled = true;
			gameObject.GetComponent<Button> ().Select ();
			gameObject.GetComponent<Animator> ().SetTrigger ("Highlighted");
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void ButtonPressed() {
		Dictionary<string, object> p = new Dictionary<string, object> ();		
		p.Add ("PressedPlay", 1);
		UnityEngine.Analytics.Analytics.CustomEvent ("MainMenu", p);
		SceneManager.LoadScene (1);
	}
}
