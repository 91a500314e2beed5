using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest {

	[Fact]
	public void TapStartsTheRoundThatScrollsCountsAndEndsOnAFall () {
		StartRound ();
		float x = Plates [0].transform.position.x;
		Play ("wait 3.1");
		Assert.False (Object ("Title").GetComponent<Image> ().enabled);
		Assert.True (Object ("PauseButton").GetComponent<Button> ().enabled);
		Assert.NotEqual (x, Plates [0].transform.position.x);
		Assert.Equal ("3", TextOf ("Score"));
		Play ("click RightArrowButton", "click RightArrowButton", "click LeftArrowButton");
		Assert.Equal (1f, Object ("Ball").transform.position.x);
		Assert.Contains ("score 3 reported", Die ());
		Assert.Equal (GameController.GameState.GameOver, Controller.currentState);
	}

	[Fact]
	public void APlateShakesOnTheFirstLandingAndDropsOnTheSecond () {
		StartRound ();
		Play ("click RightArrowButton");
		Assert.Contains ("Shaking", Play ("bounce"));
		Plate plate = Plates.First (p => p.state == PlateState.Shaking);
		Assert.True (plate.GetComponent<Animator> ().bools ["IsShaking"]);
		Assert.Contains ("Inactive", Play ("bounce"));
		Assert.Equal (RigidbodyType2D.Dynamic, plate.GetComponent<Rigidbody2D> ().bodyType);
		Assert.Contains ("StartFall", plate.GetComponent<Animator> ().triggers);
		Assert.Contains ("falls through", Play ("bounce"));
	}

	[Fact]
	public void ABlockPickupOnTheFarSideRestoresShakingPlates () {
		StartRound ();
		Play ("click RightArrowButton", "wait 15");
		Assert.True (Object ("LeftPlatePickup").activeSelf);
		Assert.False (Object ("RightPlatePickup").activeSelf);
		Play ("bounce");
		Plate plate = Plates.First (p => p.state == PlateState.Shaking);
		Play ("enter LeftPlatePickup Ball");
		Assert.Equal (PlateState.Active, plate.state);
		Assert.False (plate.GetComponent<Animator> ().bools ["IsShaking"]);
		Assert.False (Object ("LeftPlatePickup").activeSelf);
	}

	[Fact]
	public void TheBlockPickupAppearsRightWhenTheBallIsLeft () {
		StartRound ();
		Play ("click LeftArrowButton", "wait 15");
		Assert.True (Object ("RightPlatePickup").activeSelf);
		Assert.False (Object ("LeftPlatePickup").activeSelf);
	}

	[Fact]
	public void ACoinAppearsFiveSecondsInAndIsTakenAndClearedAtGameOver () {
		StartRound ();
		Play ("wait 5.1");
		Play ("enter Coin(Clone) Ball");
		Assert.Equal ("1", TextOf ("CoinsText"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Coins Earned"));
		Assert.DoesNotContain (Engine.Objects, o => o.name == "Coin(Clone)");
		Play ("wait 5.1");
		Assert.Contains (Engine.Objects, o => o.name == "Coin(Clone)");
		Die ();
		Assert.DoesNotContain (Engine.Objects, o => o.name == "Coin(Clone)");
	}

	[Fact]
	public void PauseStopsTimeUntilResumedByButtonOrKey () {
		StartRound ();
		Play ("wait 1.1", "click PauseButton", "wait 2");
		Assert.True (Object ("PauseScreen").activeSelf);
		Assert.False (Object ("PauseButton").activeSelf);
		Assert.Equal (GameController.GameState.Paused, Controller.currentState);
		Assert.Equal ("1", TextOf ("Score"));
		Play ("click ResumeButton", "wait 1");
		Assert.False (Object ("PauseScreen").activeSelf);
		Assert.Equal ("2", TextOf ("Score"));
		Play ("key P");
		Assert.Equal (0f, Time.timeScale);
		Play ("key Joystick1Button15");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (GameController.GameState.Playing, Controller.currentState);
	}

	[Fact]
	public void EverySixteenthPlateOfTheRowIsAGap () {
		StartRound ();
		var arrivals = new List<PlateState> ();
		var last = Plates.ToDictionary (p => p, p => p.transform.position.x);
		for (int i = 0; i < 450; i++) {
			Play ("wait 0.02");
			foreach (Plate plate in Plates.Where (p => p.transform.position.x - last [p] > 5f)) {
				arrivals.Add (plate.state);
			}
			last = Plates.ToDictionary (p => p, p => p.transform.position.x);
		}
		List<int> gaps = Enumerable.Range (0, arrivals.Count).Where (i => arrivals [i] == PlateState.Inactive).ToList ();
		Assert.True (gaps.Count >= 2);
		Assert.All (gaps.Skip (1).Zip (gaps), g => Assert.Equal (16, g.First - g.Second));
	}

	[Fact]
	public void TheRowWrapsAtTheEdgesAndFlipsAtFlipDelayAndFlipRate () {
		StartRound ();
		var moves = new List<float> ();
		for (int second = 0; second < 25; second++) {
			float[] x = Plates.Select (p => p.transform.position.x).ToArray ();
			Play ("wait 0.02");
			moves.Add (Plates.Select ((p, i) => p.transform.position.x - x [i]).OrderBy (m => m).ElementAt (5));
			Play ("wait 0.98");
			Assert.All (Plates, p => Assert.InRange (p.transform.position.x, -5.2f, 5.2f));
			List<Plate> row = Plates.OrderBy (p => p.transform.position.x).ToList ();
			Assert.All (row.Skip (1).Zip (row), pair => Assert.Equal (1, (pair.Second.plateIndex - pair.First.plateIndex + 256) % 256));
		}
		Assert.All (moves.Take (10), m => Assert.True (m < 0f && m > -1f));
		Assert.All (moves.Skip (11).Take (9), m => Assert.True (m > 0f && m < 1f));
		Assert.True (moves [21] < 0f && moves [21] > -1f);
		Assert.True (-moves [9] > -moves [0]);
	}
}
