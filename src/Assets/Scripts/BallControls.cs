/*
 * Starts the round on the first left mouse press through GameController.StartGame and ends it when
 * the ball drops below fallHeight. The arrow buttons shift the ball by step in x.
 */
using UnityEngine;

public class BallControls : MonoBehaviour {

	public static bool pressedOnce;
	public static bool gameOver;

	public float fallHeight;
	public float step;

	GameController gameController;

	// Use this for initialization
	void Start () {
		gameOver = false;
		gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0) && !pressedOnce) {
			pressedOnce = true;
			gameController.StartGame ();
		}

		// gameOver stops EndGame from running again each frame while the ball stays low; Start
		// clears it.
		if (transform.position.y < fallHeight && !gameOver) {
			gameOver = true;
			gameController.EndGame ();
		}
	}

	public void MoveLeft () {
		transform.position = new Vector3 (transform.position.x - step, transform.position.y, transform.position.z);
	}

	public void MoveRight () {
		transform.position = new Vector3 (transform.position.x + step, transform.position.y, transform.position.z);
	}
}
