/*
 * Wraps Unity's Social API: opens the leaderboard UI and reports a score to the "highscore" board,
 * logging only failures.
 */
using UnityEngine;

public class GameCenterScript {

	const string leaderboardID = "highscore";

	public static void ShowScoreUI () {
		Social.ShowLeaderboardUI ();
	}

	public static void ReportScore (long score) {
		Social.ReportScore (score, leaderboardID, success => {
			if (!success) {
				Debug.Log ("Failed to report score");
			}
		});
	}
}
