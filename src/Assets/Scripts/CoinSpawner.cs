/*
 * Spawns a single coin at one of ten spawn positions once five seconds have passed in a started
 * game, and parents it to CoinBallCanvas. Once the game reaches GameOver, it destroys the tracked
 * coin every frame. Start resets the shared static counter and timer.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {

	public GameObject[] spawnPositions;
	public GameObject coinObject;
	public static int coinsSpawned;
	private int randomNum = -1;
	private int previousChoice  = -1;
	private int prevPreviousChoice  = -1;
	public GameObject[] tempCoins;

	// Use this for initialization
	void Start () {
		tempCoins = new GameObject[1];
		coinsSpawned = 0;
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		// This fires once: after the first spawn coinsSpawned is 1, so nothing more spawns here
		// until the counter is set back to 0.
		if ((timer > 5f && coinsSpawned < 1) && GameObject.Find ("GameController").GetComponent<GameController> ().gameStarted == true && GameObject.Find ("GameController").GetComponent<GameController> ().currentState != GameController.GameState.GameOver) {
			coinsSpawned++;
			if (coinsSpawned == 1) {
				ChooseCoinPosition ();
			}
		}
		if(GameObject.Find ("GameController").GetComponent<GameController>().currentState == GameController.GameState.GameOver)
		{
			for (int i = 0; i < tempCoins.Length; i++) {
				Destroy (tempCoins [i]);
			}
		}
	}

	/// <summary>
	/// Draws an index from 0 to 9, so spawnPositions needs ten entries, and recurses until the draw
	/// differs from both previousChoice and prevPreviousChoice. After it returns, both trackers
	/// hold the final pick, so the next call only has to avoid the last coin's position.
	/// </summary>
	public void ChooseCoinPosition()
	{
		previousChoice = randomNum;
		randomNum = Random.Range (0,10);
		if (previousChoice != randomNum && prevPreviousChoice != randomNum) {
			tempCoins[0] = Instantiate (coinObject, spawnPositions [randomNum].transform.position, coinObject.transform.rotation);
			tempCoins [0].transform.SetParent(GameObject.Find("CoinBallCanvas").transform, true);
		} else {
			ChooseCoinPosition ();
		}
		prevPreviousChoice = randomNum;
	}

	public void ChooseCoinPosition2()
	{
		previousChoice = randomNum;
		randomNum = Random.Range (0,10);
		if (previousChoice != randomNum && prevPreviousChoice != randomNum) {
			tempCoins[1] = Instantiate (coinObject, spawnPositions [randomNum].transform.position, coinObject.transform.rotation);
		} else {
			ChooseCoinPosition2 ();
		}
		prevPreviousChoice = randomNum;
	}

	public static float timer = 0;
}
