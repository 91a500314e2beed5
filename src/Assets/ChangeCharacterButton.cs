/*
 * Handles the confirm press on the character select screen. The shown character is read from the
 * static equipped flags on CharacterSelectObject, and only the first true flag is acted on; if
 * none is set the press does nothing. The squid needs no ownership check. Any other character
 * counts as owned if it is the saved current character or its fixed slot in the saved
 * CharactersUnlocked array holds its name. An owned character is saved as current and scene 1 is
 * loaded. Otherwise the purchase prompt opens with input blocked for one second, until
 * enableButtonPress restores input and focuses No.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Derives from GUIButton, overriding its ButtonPressed and clearing its inherited
/// restoringPurchases flag.
/// </summary>
public class ChangeCharacterButton : GUIButton {

    /// <summary>
    /// Scene objects assigned in the Inspector. The prompt path dereferences the arrows, back
    /// button, yes/no buttons, scroll rect, confirmation text and event system, so each of those
    /// must be set.
    /// </summary>
    public GameObject effect;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject scrollRect;
    public GameObject confirmationText;
    public GameObject costButton;
    public GameObject backCharacterButton;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject eventSystem;
    public GameObject restoreTransactionsButton;

    public void Awake()
    {
       
    }

    /// <summary>
    /// Overrides the inherited Start with an empty body and does not call base.Start, so no base
    /// start-up logic runs for this button.
    /// </summary>
    public override void Start()
    {
       
    }

    public override void ButtonPressed()
    {
        string[] charactersUnlocked = GameController.unlockedCharacters;
        
        

        if (CharacterSelectObject.squidEquipped)
        {
            // The squid is saved under the name Default and always loads straight into scene 1.
            PlayerPrefs.SetString("Character", "Default");
            SceneManager.LoadScene(1);
        }

        else if (CharacterSelectObject.fishEquipped)
        {
            // Each character has a fixed slot in the stored array: 0 puffer fish, 1 octopus, 2
            // frozen tofu, 3 starfish, 4 onigiri. When the saved-character test fails, the array
            // is indexed, so it must hold enough entries or the lookup throws.
            if (PlayerPrefs.GetString("Character") == "Puffer Fish" || PlayerPrefsX.GetStringArray("CharactersUnlocked")[0] == "Puffer Fish")
            {
                PlayerPrefs.SetString("Character", "Puffer Fish");
                SceneManager.LoadScene(1);
            }
            else
            {

                // Hides navigation so the shown character cannot change while the prompt is open.
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                backCharacterButton.SetActive(false);
                yesButton.SetActive(true);
                noButton.SetActive(true);
                yesButton.GetComponent<Animator>().SetTrigger("Intro");
                noButton.GetComponent<Animator>().SetTrigger("Intro");
                // Disables this button so it cannot be pressed again until the Yes or No handler
                // re-enables it.
                gameObject.GetComponent<Button>().enabled = false;
                // Looked up by name on every press, so an object named Cost with an Animator must
                // exist in the scene.
                GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Remove");
                scrollRect.GetComponent<ScrollRect>().enabled = false;
                confirmationText.SetActive(true);
                confirmationText.GetComponent<Text>().text = "Buy Character?";

                // Input stays off while the intro animations play. The Invoke name string must
                // match the method exactly, or input is never switched back on.
                eventSystem.SetActive(false);
                Invoke("enableButtonPress", 1);

            }
        }



        else if (CharacterSelectObject.octopusEquipped)
            {
                // Same ownership test as the puffer fish branch, using slot 1.
                if (PlayerPrefs.GetString("Character") == "Octopus" || PlayerPrefsX.GetStringArray("CharactersUnlocked")[1] == "Octopus")
                {
                    PlayerPrefs.SetString("Character", "Octopus");
                    SceneManager.LoadScene(1);
                }
                else
                {
                    // Same prompt sequence as the puffer fish branch.
                    leftArrow.SetActive(false);
                    rightArrow.SetActive(false);
                    backCharacterButton.SetActive(false);
                    yesButton.SetActive(true);
                    noButton.SetActive(true);
                    yesButton.GetComponent<Animator>().SetTrigger("Intro");
                    noButton.GetComponent<Animator>().SetTrigger("Intro");
                    gameObject.GetComponent<Button>().enabled = false;
                    GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Remove");
                    scrollRect.GetComponent<ScrollRect>().enabled = false;
                    confirmationText.SetActive(true);
                    confirmationText.GetComponent<Text>().text = "Buy Character?";

                    eventSystem.SetActive(false);
                    Invoke("enableButtonPress", 1);
                }
            }


        else if (CharacterSelectObject.frozenTofuEquipped)
        {
            // Same ownership test, using slot 2.
            if (PlayerPrefs.GetString("Character") == "Frozen Tofu" || PlayerPrefsX.GetStringArray("CharactersUnlocked")[2] == "Frozen Tofu")
            {
                PlayerPrefs.SetString("Character", "Frozen Tofu");
                SceneManager.LoadScene(1);
            }
            else
            {
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                backCharacterButton.SetActive(false);
                yesButton.SetActive(true);
                noButton.SetActive(true);
                yesButton.GetComponent<Animator>().SetTrigger("Intro");
                noButton.GetComponent<Animator>().SetTrigger("Intro");
                gameObject.GetComponent<Button>().enabled = false;
                GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Remove");
                scrollRect.GetComponent<ScrollRect>().enabled = false;
                confirmationText.SetActive(true);
                confirmationText.GetComponent<Text>().text = "Buy Character?";

                eventSystem.SetActive(false);
                Invoke("enableButtonPress", 1);
            }
        }

        else if (CharacterSelectObject.starfishEquipped)
        {
            // Same ownership test, using slot 3.
            if (PlayerPrefs.GetString("Character") == "Starfish" || PlayerPrefsX.GetStringArray("CharactersUnlocked")[3] == "Starfish")
            {
                PlayerPrefs.SetString("Character", "Starfish");
                SceneManager.LoadScene(1);
            }
            else
            {
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                backCharacterButton.SetActive(false);
                yesButton.SetActive(true);
                noButton.SetActive(true);
                yesButton.GetComponent<Animator>().SetTrigger("Intro");
                noButton.GetComponent<Animator>().SetTrigger("Intro");
                gameObject.GetComponent<Button>().enabled = false;
                GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Remove");
                scrollRect.GetComponent<ScrollRect>().enabled = false;
                confirmationText.SetActive(true);
                confirmationText.GetComponent<Text>().text = "Buy Character?";

                eventSystem.SetActive(false);
                Invoke("enableButtonPress", 1);
            }
        }

        else if (CharacterSelectObject.onigiriEquipped)
        {
            // Same ownership test, using slot 4.
            if (PlayerPrefs.GetString("Character") == "Onigiri" || PlayerPrefsX.GetStringArray("CharactersUnlocked")[4] == "Onigiri")
            {
                PlayerPrefs.SetString("Character", "Onigiri");
                SceneManager.LoadScene(1);
            }

            else
            {
                // The text is set before the other steps, but the end state matches the other
                // branches.
                confirmationText.SetActive(true);
                confirmationText.GetComponent<Text>().text = "Buy Character?";
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                backCharacterButton.SetActive(false);
                yesButton.SetActive(true);
                noButton.SetActive(true);
                yesButton.GetComponent<Animator>().SetTrigger("Intro");
                noButton.GetComponent<Animator>().SetTrigger("Intro");
                gameObject.GetComponent<Button>().enabled = false;
                GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Remove");
                scrollRect.GetComponent<ScrollRect>().enabled = false;

                eventSystem.SetActive(false);
                Invoke("enableButtonPress", 1);
            }
        }
    }

    /// <summary>
    /// Runs one second after the prompt opens. Selecting No makes cancel the focused default for
    /// keyboard or controller navigation, and the inherited restoringPurchases flag is cleared.
    /// </summary>
    void enableButtonPress()
    {
        eventSystem.SetActive(true);

        noButton.GetComponent<Button>().Select();

        restoringPurchases = false;
    }
}
