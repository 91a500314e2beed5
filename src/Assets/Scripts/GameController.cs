/*
 * Holds the game state and the time played, and switches between playing and game over. StartGame
 * sets Playing, hides the start screen, shows the buttons and starts plate scrolling. EndGame
 * stops scrolling, shows the game over panel and reports the whole seconds as the score.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public enum GameState { MainMenu, Playing, Paused, GameOver, CharacterSelect }

	public GameState currentState;
	public bool paused;
	public bool gameStarted;

	// Names of the bought characters, by slot: Puffer Fish, Octopus, Frozen Tofu, Starfish, Onigiri.
	public static string[] unlockedCharacters = { "", "", "", "", "" };

	public UI ui;
	public GameUIController gameUIController;
	public PlateSpawner plateSpawner;
	public GameObject gameOverScreen;

	float timeElapsed;

	// Update is called once per frame
	void Update () {
		if (gameStarted && currentState != GameState.GameOver) {
			timeElapsed += Time.deltaTime;
		}
	}

	/// <summary>
	/// The cast truncates, so 12.9 seconds counts as 12.
	/// </summary>
	public int GetTimeElapsed () {
		return (int)timeElapsed;
	}

	public string GetCurrentTime () {
		return GetTimeElapsed ().ToString ();
	}

	public void StartGame () {
		gameStarted = true;
		currentState = GameState.Playing;
		ui.RemoveStartScreen ();
		gameUIController.ShowButtons ();
		plateSpawner.isScrolling = true;
	}

	public void EndGame () {
		currentState = GameState.GameOver;
		plateSpawner.isScrolling = false;
		gameOverScreen.SetActive (true);
		ui.GameOverScreen ();
		gameUIController.HideButtons ();
		GameCenterScript.ReportScore (GetTimeElapsed ());
	}
}
