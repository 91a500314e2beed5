/*
 * Gives the player 20 coins after a rewarded Heyzap video ad finishes, and plays a coin animation
 * whose pair of bonus-coin objects depends on how many coins are already stored. Start clears the
 * shared flags and registers an ad listener. A press fetches an ad, registers its own listener,
 * and then either mutes all audio and shows the ad or sets showAd when no ad is ready. A
 * "complete" result leads to AddCoins, which restores the volume, starts the animation and saves
 * the new total under "Coins Earned". adWatched, hideButton and buttonPressed are static, so every
 * instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Heyzap;
using Firebase.Analytics;

public class EarnCoinsButton : GUIButton
{
	public GameObject coinCounter;
	public GameObject test;
	/// <summary>
	/// Set when a rewarded ad completes. Nothing in this class sets it back to false.
	/// </summary>
	public static bool adWatched = false;
	/// <summary>
	/// Becomes true when a press finds no ad ready. Start clears it.
	/// </summary>
	public bool showAd;
	public GameObject coinImage;
	public GameObject coinImage2;
	public GameObject coinCounter2;

	/// <summary>
	/// These six objects are handed to CoinsAnimation in pairs, and AddCoins picks the pair by the
	/// stored coin tier.
	/// </summary>
	public GameObject bonusCoins;
	public GameObject bonusCoins2;
	public GameObject bonusCoins3;
	public GameObject bonusCoins4;
	public GameObject bonusCoins5;
	public GameObject bonusCoins6;

	public static bool hideButton;
	public static bool buttonPressed;

	// Use this for initialization
	public override void Start ()
	{
		// The static flags outlive scene loads, so each new instance resets what a previous one
		// left behind.
		buttonPressed = false;	
		hideButton = false;
		showAd = false;
		SetUpHeyzap();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public override void ButtonPressed()
	{
		buttonPressed = true;
		// WaitDelay clears buttonPressed after three seconds of scaled time.
		StartCoroutine ("WaitDelay");
		HZIncentivizedAd.Fetch ();
		HZIncentivizedAd.AdDisplayListener listener = 
			delegate( string adState, string adTag )
		{
			// A completed ad pays out. An incomplete one only undoes the mute that was applied
			// before Show.
			if ( adState.Equals("incentivized_result_complete") )
			{
				adWatched = true;
				AddCoins();
				buttonPressed = false;
				FirebaseAnalytics.LogEvent("ad_viewed");
			}
			if ( adState.Equals("incentivized_result_incomplete") )
			{
				AudioListener.volume = 1;
			}
		};
		// This listener is registered on each press, in addition to the one SetUpHeyzap registered
		// in Start.
		HZIncentivizedAd.SetDisplayListener( listener );
		if( HZIncentivizedAd.IsAvailable() )
		{
			// All audio is muted while the ad plays. AddCoins or an incomplete result sets the
			// volume back to 1.
			AudioListener.volume = 0;
			HZIncentivizedAd.Show();
		}
		else if (!HZIncentivizedAd.IsAvailable()) {
			showAd = true;
		}
		buttonPressed = false;
	}

	IEnumerator WaitDelay()
	{		
		yield return new WaitForSeconds(3);
		buttonPressed = false;
	}

	public void AddCoins()
	{
		AudioListener.volume = 1;
		// The tier follows the power of ten of the stored total, and a missing key reads as 0. For
		// example, a total of 150 falls in the 100–999 branch and animates bonusCoins2 then
		// bonusCoins3; totals of 100000 or more use the last pair.
		if (PlayerPrefs.GetInt ("Coins Earned") < 10) {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins5, bonusCoins, coinImage, coinImage2, coinCounter, coinCounter2));
		} else if (PlayerPrefs.GetInt ("Coins Earned") >= 10 && PlayerPrefs.GetInt ("Coins Earned") < 100) {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins, bonusCoins2, coinImage, coinImage2, coinCounter, coinCounter2));
		} else if (PlayerPrefs.GetInt ("Coins Earned") >= 100 && PlayerPrefs.GetInt ("Coins Earned") < 1000) {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins2, bonusCoins3, coinImage, coinImage2, coinCounter, coinCounter2));
		}
		else if (PlayerPrefs.GetInt ("Coins Earned") >= 1000 && PlayerPrefs.GetInt ("Coins Earned") < 10000) {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins3, bonusCoins4, coinImage, coinImage2, coinCounter, coinCounter2));
		}
		else if (PlayerPrefs.GetInt ("Coins Earned") >= 10000 && PlayerPrefs.GetInt ("Coins Earned") < 100000) {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins4, bonusCoins5, coinImage, coinImage2, coinCounter, coinCounter2));
		} else {
			StartCoroutine (new DisableFreeGiftButtons ().CoinsAnimation (bonusCoins5, bonusCoins6, coinImage, coinImage2, coinCounter, coinCounter2));
		}

		// Adds 20 to the total. For example, 95 becomes 115, so the next reward uses the 100–999
		// tier.
		PlayerPrefs.SetInt ("Coins Earned", PlayerPrefs.GetInt("Coins Earned") + 20);
		buttonPressed = false;
	}

	/// <summary>
	/// On each completed ad, this listener adds coins and then calls this method again, which
	/// fetches the next ad and registers a fresh listener.
	/// </summary>
	void SetUpHeyzap()
	{
		HZIncentivizedAd.Fetch ();
		HZIncentivizedAd.AdDisplayListener listener = 
			delegate( string adState, string adTag )
		{
			if ( adState.Equals("incentivized_result_complete") )
			{
				adWatched = true;
				AddCoins();
				SetUpHeyzap();
			}
			if ( adState.Equals("incentivized_result_incomplete") )
			{

			}
		};
		HZIncentivizedAd.SetDisplayListener( listener );
	}
}
