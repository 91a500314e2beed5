using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void PlayStartsARoundAndQuitEndsThePlayer () {
		Assert.Equal ("music_on", Object ("MusicButton").GetComponent<Image> ().sprite.name);
		string printed = Launch ("click MusicButton", "click QuitButton", "click PlayButton");
		Assert.Contains ("application quit", printed);
		Assert.DoesNotContain ("PressedPlay", printed);
		Launch ("wait 0.1");
		Assert.Equal (0f, Object ("AudioController").GetComponent<AudioSource> ().volume);
		Play ("click MusicButton");
		Assert.Equal (1f, Object ("AudioController").GetComponent<AudioSource> ().volume);
		Assert.Contains ("analytics MainMenu: PressedPlay=1", Play ("click PlayButton"));
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void SocialButtonsAndTheLeaderboardWorkInTheMenu () {
		string printed = Play ("click TwitterButton", "click FacebookButton", "click LeaderboardButton");
		Assert.Contains ("opened https://twitter.com/examplestudiogames", printed);
		Assert.Contains ("opened https://www.facebook.com/examplestudio", printed);
		Assert.Contains ("leaderboard", printed);
	}

	[Fact]
	public void CloudsAndFogScrollAndWrap () {
		Play ("wait 1");
		Assert.Equal (20f, Object ("CloudBackgroundScroller").GetComponent<RectTransform> ().anchoredPosition.x, 1);
		Assert.Equal (-30f, Object ("FogScroller").GetComponent<RectTransform> ().anchoredPosition.x, 1);
		Play ("wait 32");
		foreach (string tile in new[] { "CloudBackgroundScroller", "CloudMidScroller", "FogScroller", "Scroller" }) {
			float x1 = Object (tile).GetComponent<RectTransform> ().anchoredPosition.x;
			float x2 = Object (tile + "_2").GetComponent<RectTransform> ().anchoredPosition.x;
			Assert.Equal (tile.Contains ("Cloud") ? 750f : 500f, System.Math.Abs (x1 - x2), 0);
			Assert.InRange (System.Math.Max (x1, x2), -455f, 640f);
		}
		Assert.True (Object ("CloudBackgroundScroller").GetComponent<RectTransform> ().anchoredPosition.x < 0f);
	}

	[Fact]
	public void TheHostAnswersAWrongNameOrCommandWithOneLine () {
		Assert.Equal ("no object Nope on screen\n", Play ("click Nope"));
		Assert.Equal ("no object Nope\n", Play ("show Nope"));
		Assert.StartsWith ("unknown command", Play ("jump"));
		Assert.Equal (0, Scene);
	}
}
