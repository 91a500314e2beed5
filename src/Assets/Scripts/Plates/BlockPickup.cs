/*
 * When an object named Ball enters this pickup's trigger, spawns the collect effect at the
 * pickup's position, hides the pickup, and has the PlateSpawner on Blocks2 restore its shaking
 * plates.
 */
using UnityEngine;

public class BlockPickup : MonoBehaviour {

	public GameObject blockCollectEffect;

	private Collider2D blockCollider;
	private CanvasGroup canvasGroup;

	void Start ()
	{
		blockCollider = GetComponent<Collider2D> ();
		canvasGroup = GetComponent<CanvasGroup> ();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.name == "Ball") {
			PickupEffect ();
		}
	}

	void PickupEffect()
	{
		Instantiate (blockCollectEffect, this.gameObject.transform.position, Quaternion.identity);
		this.gameObject.SetActive (false);
		GameObject.Find ("Blocks2").GetComponent<PlateSpawner> ().RestoreShakingPlates ();
	}
}
