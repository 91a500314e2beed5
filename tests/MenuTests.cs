using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void PlayStartsARoundAndQuitQuits () {
		Assert.Contains ("application quit", Play ("click QuitButton"));
		string printed = Play ("click PlayButton");
		Assert.Contains ("analytics MainMenu: PressedPlay=1", printed);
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
