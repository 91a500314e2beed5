/*
 * Cancels the buy-character prompt. The yes/no buttons stop responding and play their exit
 * animations, the text fades out and the cost display returns. After one second with input
 * blocked, RemoveButtons re-enables the change-character button and scroll view. It also hides the
 * text, re-arms yes/no for the next prompt and moves focus back to the change-character button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmCharacterPurchaseNo : GUIButton {

    public GameObject changeCharacterButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject scrollRect;
    public GameObject ConfirmationText;
    public GameObject backCharacterButton;
    public GameObject eventSystem;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject restoreTransactionsButton;

    void Start () {
		
	}
	
	void Update () {
		
	}

    public override void ButtonPressed()
    {
        // Interactivity is cut at once so neither button can fire again during the one-second
        // exit.
        yesButton.GetComponent<Button>().interactable = false;
        noButton.GetComponent<Button>().interactable = false;
        yesButton.GetComponent<Animator>().SetTrigger("Remove");
        noButton.GetComponent<Animator>().SetTrigger("Remove");
        ConfirmationText.GetComponent<Animator>().SetTrigger("FadeOut");
        GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Return");
        backCharacterButton.SetActive(true);

        eventSystem.SetActive(false);
        Invoke("RemoveButtons", 1);

        
    }

    public void RemoveButtons()
    {
        changeCharacterButton.GetComponent<Button>().enabled = true;
        scrollRect.GetComponent<ScrollRect>().enabled = true;
        ConfirmationText.SetActive(false);
        // Made interactive again so both buttons respond the next time the prompt opens.
        yesButton.GetComponent<Button>().interactable = true;
        noButton.GetComponent<Button>().interactable = true;
        
        eventSystem.SetActive(true);
        changeCharacterButton.GetComponent<Button>().Select();
        changeCharacterButton.GetComponent<Animator>().SetTrigger("Highlighted");

        restoringPurchases = false;
    }
}
