using UnityEngine;
using UnityEngine.UI;


public class GameOverCoins : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		// Set once in Awake, so later coin changes are not shown. A missing key reads as 0.
		gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins Earned").ToString ();
	}
		
	// Update is called once per frame
	void Update () {
		
	}
}
