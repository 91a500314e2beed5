/*
 * Mutes or unmutes the AudioController's AudioSource, swaps the button sprite to match, logs the
 * change as a GameOver analytics event and saves it as "True" or "False" under "MuteMusic".
 * Initialize reapplies the saved state when the button starts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MuteMusic: GUIButton {

	public Sprite musicOffButton;
	public Sprite musicOnButton;
	public AudioSource audioSource;
	private bool muteAllMusic;

	// Use this for initialization
	public void Start () {
		Initialize ();
	}
	
	public override void ButtonPressed() {
		muteAllMusic = !muteAllMusic;

		if (muteAllMusic) {
			GetComponent<Image> ().sprite = musicOffButton;
			audioSource.volume = 0f;
			Dictionary<string, object> p = new Dictionary<string, object> ();		
			p.Add ("MuteMusic", 1);
			UnityEngine.Analytics.Analytics.CustomEvent ("GameOver", p);
		}
		else {
			GetComponent<Image> ().sprite = musicOnButton;
			audioSource.volume = 1f;
			Dictionary<string, object> p = new Dictionary<string, object> ();		
			p.Add ("UnMuteMusic", 1);
			UnityEngine.Analytics.Analytics.CustomEvent ("GameOver", p);
		}
		PlayerPrefs.SetString ("MuteMusic", muteAllMusic.ToString());
	}

	public void Initialize()
	{
		// The AudioSource is looked up by name every time, replacing whatever was assigned in the
		// inspector.
		audioSource = GameObject.Find ("AudioController").GetComponent<AudioSource> ();
		if (!PlayerPrefs.HasKey ("MuteMusic"))
		{
			PlayerPrefs.SetString ("MuteMusic", "False");
		}
		// Only the exact text "True" mutes; any other stored value plays at full volume.
		muteAllMusic = "True" == PlayerPrefs.GetString("MuteMusic");

		if (muteAllMusic) {
			GetComponent<Image> ().sprite = musicOffButton;
			audioSource.volume = 0f;
		}
		else {
			GetComponent<Image> ().sprite = musicOnButton;
			audioSource.volume = 1f;
		}
	}
}
