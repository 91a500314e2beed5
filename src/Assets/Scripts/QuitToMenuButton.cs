/*
 * Time scale is set back to 1 before loading scene 0, so leaving from a pause doesn't freeze the
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitToMenuButton : GUIButton {
	
	// Use this for initialization
	void Start () {
		
	}
	
	public override void ButtonPressed() {
		Time.timeScale = 1f;
		SceneManager.LoadScene (0);
	}
}
