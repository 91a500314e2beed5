using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour. The empty Update still receives a call every frame.
/// </summary>
public class ReplayButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
