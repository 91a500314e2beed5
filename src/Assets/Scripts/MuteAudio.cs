/*
 * Toggles all game audio through AudioListener.volume and swaps the button sprite to match. Each
 * change is saved as "True" or "False" under "MuteAllAudio" and logged as a GameOver analytics
 * event. Initialize reapplies the saved state when the button starts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MuteAudio: GUIButton {

	public Sprite soundsOffButton;
	public Sprite soundsOnButton;
	private bool muteAllSounds;

	// Use this for initialization
	public void Start () {
		Initialize ();
	}
	
	public override void ButtonPressed() {
		muteAllSounds = !muteAllSounds;

		if (muteAllSounds) {
			GetComponent<Image> ().sprite = soundsOffButton;
			AudioListener.volume = 0f;
			Dictionary<string, object> p = new Dictionary<string, object> ();		
			p.Add ("MuteSound", 1);
			UnityEngine.Analytics.Analytics.CustomEvent ("GameOver", p);
		}
		else {
			GetComponent<Image> ().sprite = soundsOnButton;
			AudioListener.volume = 1f;
			Dictionary<string, object> p = new Dictionary<string, object> ();		
			p.Add ("UnmuteSound", 1);
			UnityEngine.Analytics.Analytics.CustomEvent ("GameOver", p);
		}
		// bool.ToString yields "True" or "False", which is exactly the text Initialize compares
		// against.
		PlayerPrefs.SetString ("MuteAllAudio", muteAllSounds.ToString ());
	}

	public void Initialize()
	{
		// A missing key is written as "False", so a first run starts unmuted.
		if (!PlayerPrefs.HasKey ("MuteAllAudio"))
		{
			PlayerPrefs.SetString ("MuteAllAudio", "False");
		}
		muteAllSounds = "True" == PlayerPrefs.GetString("MuteAllAudio");

		if (muteAllSounds) {
			GetComponent<Image> ().sprite = soundsOffButton;
			AudioListener.volume = 0f;
		}
		else {
			GetComponent<Image> ().sprite = soundsOnButton;
			AudioListener.volume = 1f;
		}
	}
}
