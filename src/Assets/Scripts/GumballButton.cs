using UnityEngine;
using UnityEngine.SceneManagement;

public class GumballButton : GUIButton {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void ButtonPressed() {
		SceneManager.LoadScene (3);
	}
}
