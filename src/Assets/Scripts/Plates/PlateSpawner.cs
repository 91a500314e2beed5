/*
 * Runs an endless row of platforms from a small pool of Plate objects. A ring of numberOfPlates
 * states records which slot is Active, Inactive or Shaking, and each pooled plate shows one slot.
 * When a plate scrolls past one edge spawn point, it moves to the opposite edge, writes its state
 * back to its old slot and takes the next slot's state. Update fires direction flips, speed
 * increases and pickup spawns from the controller's elapsed time, and FixedUpdate moves the row
 * while isScrolling is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlateSpawner : MonoBehaviour 
{

	[SerializeField]
	private Transform[] initialSpawnPoints;
	[SerializeField]
	private Transform leftSpawnPoint;
	[SerializeField]
	private Transform rightSpawnPoint;

    [SerializeField]
    private GameObject plateObjectPrefab;
	[SerializeField]
	private float flipRate;
	[SerializeField]
	private float flipDelay;
	[SerializeField]
	private GameObject leftPlatePickup;
	[SerializeField]
	private GameObject rightPlatePickup;
	[SerializeField]
	private float platePickupRate;
	[SerializeField]
	private GameController gameController;

	private List<Plate> plates;
	private int numberOfPlateObjects;

	private List<PlateState> plateStates;
	private int plateIndex;
	[SerializeField]
	private int numberOfPlates = 256;
	private float maxSpeedIncrease = 0.115f;

    private MoveDirection moveDirection;
	public bool isScrolling { get; set; }
	private bool flipping;
	private bool spawningPickup;

	private bool increasingSpeed;
	private int speedIncreaseBreakPoint = 5;
	private float plateMoveSpeed;

    // Use this for initialization    
	void Start () 
	{       
		plateMoveSpeed = 0.065f;
		flipping = false;
		increasingSpeed = false;
		isScrolling = false;
		spawningPickup = false;

		// SetupPlates has to run first, because SetupPlateObjects reads plateStates through
		// GetNextPlateState.
		SetupPlates ();
		SetupPlateObjects ();
	}

    // Update is called once per frame
	void Update () 
	{   
		//Flip direction
		if (gameController.GetTimeElapsed () >= flipDelay && 
			(gameController.GetTimeElapsed () - flipDelay) % flipRate == 0) {
			// A timing check can stay true over several frames; the flipping, increasingSpeed and
			// spawningPickup flags make a repeat coroutine do nothing while an earlier one is
			// within its one-second wait.
			StartCoroutine (FlipDirection ());
		}

		//Increase plate speed
		if ((gameController.GetTimeElapsed () + 1) % speedIncreaseBreakPoint == 0) {
			// Fires when elapsed time plus one is a multiple of 5, for example at 4, 9 and 14.
			StartCoroutine (IncreasePlateSpeed ());
		}

		//Spawn plate pickup
		if (gameController.GetTimeElapsed () >= platePickupRate && 
			gameController.GetTimeElapsed () % platePickupRate == 0) {
			StartCoroutine (SpawnPlatePickup ());
		}

		CheckPlatePositions ();
	}

	void FixedUpdate()
	{
		if (isScrolling) {
			// Moves plateMoveSpeed per physics step, not scaled by time.
			MovePlates ();
		}
	}

    //Instantiates Plate GameObjects
	void SetupPlateObjects()
	{
        numberOfPlateObjects = initialSpawnPoints.Length;

        plates = new List<Plate>();
		foreach (Transform sp in initialSpawnPoints) {
			GameObject plateObj = Instantiate (plateObjectPrefab, sp.position, Quaternion.identity, transform);
			plateObj.transform.localScale = new Vector3(1,1,1);

			var plate = plateObj.GetComponent<Plate> ();
			plate.plateIndex = plateIndex;
			// Each plate copies the current slot index, then GetNextPlateState reads that slot and
			// steps on, so the plates take consecutive slots in spawn point order.
			plate.state = GetNextPlateState ();

			plates.Add(plate);
		}
	}

    //Initialize the list of plates
	void SetupPlates()
	{
        plateIndex = 0;
		plateStates = new List<PlateState> ();

		for (int i = 0; i < numberOfPlates; i++) {
			var plateState = PlateState.Active;
			// With 256 slots this leaves slots 16, 32, up to 240 empty: 15 gaps, none at slot 0.
			if (i % 16 == 0 && i != 0) {
				plateState = PlateState.Inactive;
				plateStates.Add (plateState);
			} else {
				plateState = PlateState.Active;
				plateStates.Add (plateState);
			}
		}
	}

	PlateState GetNextPlateState()
	{
		var plateState = plateStates [plateIndex];
		plateIndex = GetNextPlateIndex ();
		return plateState;
	}

	int GetNextPlateIndex()
	{
		// Wraps both ways: moving left from 0 gives numberOfPlates - 1, and moving right from 255
		// gives (255 + 1) % 256 = 0.
		if (plateIndex == 0 && GetMoveDirection () <= -1) {
			return numberOfPlates - 1;
		}
		return (plateIndex + GetMoveDirection ()) % numberOfPlates;
	}

	void MovePlates()
	{
		foreach (Plate plate in plates) {
			plate.Move (GetMoveDirection (), plateMoveSpeed);
		}
	}

	int GetMoveDirection()
	{
		if (moveDirection == MoveDirection.Left) {
			return -1;
		}
		return 1;
	}

	IEnumerator FlipDirection()
	{
		if (!flipping) {
			flipping = true;
			// Switching to Right resumes from the first plate's slot and switching to Left from
			// the last plate's slot, then steps one slot in the new direction; every flip also
			// lowers the speed by 0.005.
			if (moveDirection == MoveDirection.Left) {
				moveDirection = MoveDirection.Right;
				plateIndex = plates [0].plateIndex;
			} else if (moveDirection == MoveDirection.Right) {
				moveDirection = MoveDirection.Left;
				plateIndex = plates [plates.Count - 1].plateIndex;
			}
			plateIndex = GetNextPlateIndex ();
			plateMoveSpeed -= 0.005f;
			yield return new WaitForSeconds (1f);
			flipping = false;
		}
	}

	void CheckPlatePositions()
	{
		if (moveDirection == MoveDirection.Left) {
			var index = 0;
			var firstPlate = plates [index];
			if (firstPlate.transform.position.x < leftSpawnPoint.transform.position.x) {
				// The overshoot is negative here and carries over, so a plate 0.03 past the left
				// point appears 0.03 left of the right point and the spacing is kept.
				float distPastSpawn = firstPlate.transform.position.x - leftSpawnPoint.transform.position.x;
				Vector3 newSpawnPoint = new Vector3 (rightSpawnPoint.position.x + distPastSpawn, rightSpawnPoint.position.y, rightSpawnPoint.position.z);
				firstPlate.transform.position = newSpawnPoint;

				plates.Remove (firstPlate);
				// Saves the plate's live state, including a shake or fall caused by the ball,
				// before the plate takes the next slot.
				plateStates [firstPlate.plateIndex] = firstPlate.state;
				firstPlate.UpdateData (plateIndex, GetNextPlateState());
				plates.Add (firstPlate);
			}
		} else {
			var index = plates.Count - 1;
			var lastPlate = plates [index];
			if (lastPlate.transform.position.x > rightSpawnPoint.transform.position.x) {
				float distPastSpawn = lastPlate.transform.position.x - rightSpawnPoint.transform.position.x;
				Vector3 newSpawnPoint = new Vector3 (leftSpawnPoint.position.x + distPastSpawn, leftSpawnPoint.position.y, leftSpawnPoint.position.z);
				lastPlate.transform.position = newSpawnPoint;

				plates.Remove (lastPlate);
				plateStates [lastPlate.plateIndex] = lastPlate.state;
				lastPlate.UpdateData (plateIndex, GetNextPlateState ());
				plates.Insert (0, lastPlate);
			}
		}
	}

	IEnumerator IncreasePlateSpeed()
	{
		if (!increasingSpeed) {
			increasingSpeed = true;
			if (plateMoveSpeed < maxSpeedIncrease) {
				var newSpeed = plateMoveSpeed + Random.Range(0.01f, 0.02f);
				// Adds a random 0.01 to 0.02 and caps the result at 0.115, so 0.11 plus 0.015
				// gives 0.115.
				plateMoveSpeed = Mathf.Min (newSpeed, maxSpeedIncrease);
			}

			yield return new WaitForSeconds (1f);

			increasingSpeed = false;
		}
	}

	void DebugPlates()
	{
		var debugStatement = string.Empty;
		foreach (PlateState pState in plateStates) {
			switch (pState) {
			case PlateState.Active:
				debugStatement += "A";
				break;

			case PlateState.Inactive:
				debugStatement += "_";
				break;

			case PlateState.Shaking:
				debugStatement += "S";
				break;

			default:
				break;
			}
		}
		Debug.Log(debugStatement);
	}

	IEnumerator SpawnPlatePickup()
	{
		if (!spawningPickup) {
			spawningPickup = true;
			var ballXPos = GameObject.Find ("Ball").transform.position.x;
			float leftDist = Mathf.Abs (ballXPos - leftPlatePickup.transform.position.x);
			float rightDist = Mathf.Abs (rightPlatePickup.transform.position.x - ballXPos);
			// Activates the pickup farther from the ball: with the ball at x 1, the left pickup at
			// -3 (4 away) and the right at 4 (3 away), the left one is activated.
			if (leftDist > rightDist) {
				leftPlatePickup.SetActive (true);
			} else {
				rightPlatePickup.SetActive (true);
			}
			yield return new WaitForSeconds (1f);
			spawningPickup = false;
		}
	}

	public void RestoreShakingPlates()
	{
		DebugPlates ();
		// Resets shaking plates both on screen and in the stored slots, so a shaking slot that
		// scrolled off also comes back Active.
		foreach (Plate plate in plates) {
			plate.Restore ();
		}
		for (int i = 0; i < plateStates.Count; i++) {
			if (plateStates [i] == PlateState.Shaking) {
				plateStates [i] = PlateState.Active;
			}
		}
		DebugPlates ();
	}
}
