/*
 * Shows or hides the pause button and both arrow buttons by enabling or disabling their Image,
 * Button and, for pause, Animator components. The GameObjects themselves stay active, so other
 * components on them keep running while the buttons are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour {
	public GameObject pauseButton;
	public GameObject leftArrowButton;
	public GameObject rightArrowButton;
	public GameObject leftArrowImage;
	public GameObject rightArrowImage;

	public void ShowButtons(){
		// The Image controls whether the button is drawn and the Button whether it can be clicked,
		// so both are toggled together.
		pauseButton.GetComponent<Image> ().enabled = true;
        pauseButton.GetComponent<Button> ().enabled = true;
		pauseButton.GetComponent<Animator> ().enabled = true;

		leftArrowButton.GetComponent<Image> ().enabled = true;
		leftArrowImage.GetComponent<Image> ().enabled = true;
		leftArrowButton.GetComponent<Button> ().enabled = true;

		rightArrowButton.GetComponent<Image> ().enabled = true;
		rightArrowImage.GetComponent<Image> ().enabled = true;
		rightArrowButton.GetComponent<Button> ().enabled = true;
	}

	public void HideButtons(){
		pauseButton.GetComponent<Image> ().enabled = false;
		pauseButton.GetComponent<Button> ().enabled = false;
		pauseButton.GetComponent<Animator> ().enabled = false;

		leftArrowImage.GetComponent<Image> ().enabled = false;
		leftArrowButton.GetComponent<Image> ().enabled = false;
		leftArrowButton.GetComponent<Button> ().enabled = false;

		rightArrowButton.GetComponent<Image> ().enabled = false;
		rightArrowImage.GetComponent<Image> ().enabled = false;
		rightArrowButton.GetComponent<Button> ().enabled = false;
	}
}
