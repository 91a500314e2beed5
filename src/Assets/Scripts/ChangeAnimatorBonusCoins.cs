using UnityEngine;

/// <summary>
/// Only holds six coin Animators set in the Inspector. Start and Update are empty.
/// </summary>
public class ChangeAnimatorBonusCoins : MonoBehaviour {

	public Animator coin1;
	public Animator coin2;
	public Animator coin3;
	public Animator coin4;
	public Animator coin5;
	public Animator coin6;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
