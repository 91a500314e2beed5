/*
 * Controls one scrolling platform that moves between the Active, Shaking and Inactive states.
 * Assigning state through the property runs the matching setup method. A Ball collision moves the
 * plate one step: the first hit makes it shake, and a hit while shaking drops it under physics.
 */
using UnityEngine;

public class Plate : MonoBehaviour
{
	public int plateIndex { get; set; }

	public PlateState state 
	{
		get { return _state; }
		set
		{
			_state = value;
			switch (_state)
			{
			case PlateState.Inactive:
				Deactivate ();
				break;

			case PlateState.Shaking:
				StartShaking ();
				break;

			case PlateState.Active:
				Activate ();
				break;

			default:
				break;
			}
		}
	}

	private float initialHeight;
	private PlateState _state;
	private CanvasGroup canvasGroup;
	private Collider2D coll;
	private Animator anim;
	private Rigidbody2D body;

	void Awake ()
	{
		// Activate, Deactivate and StartShaking snap the plate back to this height, which pulls a
		// fallen plate back into line when it is reused.
		initialHeight = transform.position.y;
		canvasGroup = GetComponent<CanvasGroup> ();
		body = GetComponent<Rigidbody2D> ();
		anim = GetComponentInChildren<Animator> ();
		coll = GetComponentInChildren<Collider2D> ();
		// Set on the field directly, so Activate does not run here.
		_state = PlateState.Active;
		this.gameObject.tag = "Block";
	}

	public void Move(int moveDirection, float speed)
	{
		transform.position = new Vector3 (transform.position.x + moveDirection * speed, transform.position.y, transform.position.z);
	}

	public void Activate()
	{
		body.bodyType = RigidbodyType2D.Kinematic;
		body.velocity = Vector3.zero;
		transform.position = new Vector3 (transform.position.x, initialHeight, transform.position.z);
		coll.enabled = true;

		canvasGroup.alpha = 1.0f;
		anim.SetTrigger ("Reset");
		anim.SetBool ("IsShaking", false);
	}

	public void Deactivate()
	{
		transform.position = new Vector3 (transform.position.x, initialHeight, transform.position.z);
		coll.enabled = false;

		canvasGroup.alpha = 0.0f;
	}

	public void StartShaking()
	{
		body.bodyType = RigidbodyType2D.Kinematic;
		body.velocity = Vector3.zero;
		transform.position = new Vector3 (transform.position.x, initialHeight, transform.position.z);
		canvasGroup.alpha = 1.0f;
		coll.enabled = true;
		anim.SetTrigger ("Reset");
		anim.SetBool ("IsShaking", true);
	}

	public void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.name == "Ball") {
			if (state == PlateState.Shaking) {
				// Written to the field so that Deactivate is skipped: the plate stays visible and
				// falls as a dynamic body instead of vanishing.
				_state = PlateState.Inactive;
				anim.SetTrigger ("StartFall");
				body.bodyType = RigidbodyType2D.Dynamic;
			} else {
				_state = PlateState.Shaking;
				StartShaking ();
			}
		} 
	}

	public void UpdateData(int index, PlateState s)
	{
		anim.SetTrigger ("Reset");
		plateIndex = index;
		state = s;
	}

	public void Restore()
	{
		// Only a shaking plate changes; its shake animation stops, but its body and position are
		// left as they are.
		if (state == PlateState.Shaking) {
			anim.SetBool ("IsShaking", false);
			_state = PlateState.Active;
		}
	}

}
