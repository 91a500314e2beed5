using UnityEngine;

public class HighScoreButton : GUIButton {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void ButtonPressed() {
		GameCenterScript.ShowScoreUI ();
	}
}
