using UnityEngine;
using UnityEngine.UI;

public class FollowChild : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Needs at least one child, or GetChild(0) throws. Copies the first child's world position
		// to this object each frame.
		transform.position = transform.GetChild (0).transform.position;
	}
}
