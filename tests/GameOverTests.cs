using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : GameTest {

	[Fact]
	public void TheGameOverScreenShowsCoinsAndScoreAndReplaysOrQuits () {
		PlayerPrefs.SetInt ("Coins Earned", 7);
		StartRound ();
		Play ("wait 2");
		Assert.Contains ("score 2 reported", Die ());
		Assert.True (Object ("GameOverPanel").activeSelf);
		Assert.False (Object ("PauseButton").GetComponent<Image> ().enabled);
		Assert.Equal (0.3f, Object ("AudioController").GetComponent<AudioSource> ().volume);
		Assert.Equal ("7", TextOf ("CoinCounter"));
		Assert.Contains ("scene 1 loaded", Play ("click ReplayButton"));
		StartRound ();
		Die ();
		Assert.Contains ("scene 0 loaded", Play ("click QuitToMenuButton"));
	}

	[Fact]
	public void TheFreeGiftCountsDownThenOpensTheFreeGiftScene () {
		PlayerPrefs.SetInt ("TimePlayed", 100);
		StartRound ();
		Die ();
		Assert.StartsWith ("Free Gift in 0h: 0m: 1", TextOf ("FreeGiftText"));
		Assert.Contains ("can't be clicked", Play ("click FreeGiftButton"));
		Play ("wait 20");
		Assert.Equal ("Free Gift", TextOf ("FreeGiftText"));
		Assert.Contains ("scene 2 loaded", Play ("click FreeGiftButton"));
	}

	[Fact]
	public void TheFreeGiftWaitGrowsWithThePrizesWon () {
		string[] expected = { "0h: 1m: 5", "0h: 7m: 5", "0h: 29m: 5", "0h: 59m: 5" };
		for (int prizes = 0; prizes < 4; prizes++) {
			Host.Start ();
			PlayerPrefs.SetInt ("TimePlayed", 0);
			PlayerPrefs.SetInt ("NumberPrizes", prizes);
			StartRound ();
			Die ();
			Assert.StartsWith ("Free Gift in " + expected [prizes], TextOf ("FreeGiftText"));
		}
	}

	[Fact]
	public void AnAdEarnsTwentyCoinsUnderAHundred () {
		PlayerPrefs.SetInt ("Coins Earned", 10);
		StartRound ();
		Die ();
		Assert.False (Object ("GetAPrizeButton").activeSelf);
		HZIncentivizedAd.ClosedEarly = true;
		Play ("click EarnCoinsButton");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (10, PlayerPrefs.GetInt ("Coins Earned"));
		HZIncentivizedAd.ClosedEarly = false;
		string printed = Play ("click EarnCoinsButton");
		Assert.Contains ("ad shown", printed);
		Assert.Contains ("firebase ad_viewed", printed);
		Assert.Equal (30, PlayerPrefs.GetInt ("Coins Earned"));
		Play ("wait 2.1");
		Assert.Equal ("30", TextOf ("CoinCounter2"));
	}

	[Fact]
	public void AHundredCoinsWinAPrize () {
		PlayerPrefs.SetInt ("Coins Earned", 100);
		StartRound ();
		Die ();
		Assert.False (Object ("EarnCoinsButton").activeSelf);
		Assert.Equal ("Win a prize for 100", TextOf ("GetAPrizeText"));
		Assert.Contains ("scene 3 loaded", Play ("click GetAPrizeButton"));
	}

	[Fact]
	public void SoundAndMusicMutesAreRememberedAndApplyAtStart () {
		Play ("click MusicButton");
		Assert.Equal ("music_off", Object ("MusicButton").GetComponent<Image> ().sprite.name);
		Assert.False (Object ("AudioController").GetComponent<AudioSource> ().enabled);
		StartRound ();
		Assert.Equal (0f, Object ("AudioController").GetComponent<AudioSource> ().volume);
		Die ();
		Play ("click SoundButton");
		Assert.Equal (0f, AudioListener.volume);
		Play ("click MusicButton");
		Assert.Equal (1f, Object ("AudioController").GetComponent<AudioSource> ().volume);
		Play ("click ReplayButton");
		StartRound ();
		Die ();
		Assert.Equal ("sounds_off", Object ("SoundButton").GetComponent<Image> ().sprite.name);
		Assert.Equal ("music_on", Object ("MusicButton").GetComponent<Image> ().sprite.name);
		Play ("click SoundButton");
		Assert.Equal (1f, AudioListener.volume);
	}

	[Fact]
	public void TheSettingsScreenOpensAndCloses () {
		StartRound ();
		Die ();
		Play ("click SettingsButton");
		Assert.True (Object ("SettingsScreen").activeSelf);
		Play ("click BackButtonSettings");
		Assert.False (Object ("SettingsScreen").activeSelf);
	}

	[Fact]
	public void TheLeaderboardShowsTheBestScore () {
		StartRound ();
		Play ("wait 30");
		Die ();
		Assert.Contains ("leaderboard highscore: best 30", Play ("click LeaderboardButton"));
	}

	[Fact]
	public void SocialButtonsOpenTheirPagesAtGameOverButNotWhilePlaying () {
		StartRound ();
		Die ();
		string printed = Play ("click TwitterButton", "click FacebookButton");
		Assert.Contains ("opened https://twitter.com/examplestudiogames", printed);
		Assert.Contains ("opened https://www.facebook.com/examplestudio", printed);
		Controller.currentState = GameController.GameState.Playing;
		Assert.DoesNotContain ("opened", Play ("click TwitterButton", "click FacebookButton"));
	}
}
