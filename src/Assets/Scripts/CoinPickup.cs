/*
 * A ball entering a coin adds one saved coin, refreshes the coin text, resets CoinSpawner's
 * counters and destroys the coin.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "Ball") {
			PlayerPrefs.SetInt ("Coins Earned", PlayerPrefs.GetInt ("Coins Earned") + 1);
			UI.UpdateCoinText ();
			CoinSpawner.coinsSpawned = 0;
			CoinSpawner.timer = 0;
			Destroy (gameObject);
		}
	}
}
