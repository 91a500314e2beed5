/*
 * Confirms a character purchase through the StoreListener singleton, or runs a purchase restore
 * when the inherited restoringPurchases flag is set. On start it hands itself to the store
 * listener and syncs the unlocked-character list between PlayerPrefs and GameController. A press
 * maps the first true equipped flag to its product id and asks the store listener to buy it. When
 * HandleProcessPurchase is called, it closes the prompt like the No button, plays the effect and
 * re-arms the press guard after two seconds. The firstPress and firstPress2 flags stop repeated
 * taps from starting more than one purchase or restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ConfirmCharacterPurchaseYes : GUIButton {

    public GameObject effect;
    public GameObject changeCharacterButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject scrollRect;
    public GameObject ConfirmationText;
    public GameObject backCharacterButton;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject eventSystem;
    public GameObject restoreTransactionsButton;

    private static string kProductIDConsumable = "consumable";

    // Product identifiers used when buying a character.
    private static string kProductIDNonConsumable = "pufferfish";
    private static string kProductIDNonConsumable2 = "octopus";
    private static string kProductIDNonConsumable3 = "frozentofu";
    private static string kProductIDNonConsumable4 = "starfish";
    private static string kProductIDNonConsumable5 = "onigiri";
    private static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";

    // Google Play Store-specific product identifiers.
    private static string kProductNameGooglePlayNonConsumable = "com.zenretec.dbs.pufferfish";
    private static string kProductNameGooglePlayNonConsumable2 = "com.zenretec.dbs.octopus";
    private static string kProductNameGooglePlayNonConsumable3 = "com.zenretec.dbs.frozentofu";
    private static string kProductNameGooglePlayNonConsumable4 = "com.zenretec.dbs.starfish";
    private static string kProductNameGooglePlayNonConsumable5 = "com.zenretec.dbs.onigiri";
    private static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";

    private bool initialized;
    /// <summary>
    /// Purchase press guard: cleared on the first press and set again two seconds after WaitToReset
    /// starts.
    /// </summary>
    public bool firstPress = true;
    /// <summary>
    /// Equivalent guard for the restore path, re-armed by WaitToReset2.
    /// </summary>
    public bool firstPress2 = true;

    void Start () {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        // Gives the store listener a reference to this component.
        Singleton<StoreListener>.Instance.confirmPurchase = this;

        // On the first run the in-memory default list is saved; on later runs the saved list
        // replaces GameController's, so unlocks persist between sessions.
        if (!PlayerPrefs.HasKey("CharactersUnlocked"))
        {
            PlayerPrefsX.SetStringArray("CharactersUnlocked", GameController.unlockedCharacters);
        }
        else
        {
            GameController.unlockedCharacters = PlayerPrefsX.GetStringArray("CharactersUnlocked");
        }
    }

    public void BuyNonConsumable(string productId)
    {
        Singleton<StoreListener>.Instance.BuyProductID(productId);
    }

    /// <summary>
    /// Input is off until RemoveButtons runs one second later. WaitToReset is started by name and
    /// re-arms firstPress after two seconds.
    /// </summary>
    public void HandleProcessPurchase()
    {
        effect.GetComponent<ParticleSystem>().Play();
        yesButton.GetComponent<Button>().interactable = false;
        noButton.GetComponent<Button>().interactable = false;
        yesButton.GetComponent<Animator>().SetTrigger("Remove");
        noButton.GetComponent<Animator>().SetTrigger("Remove");
        ConfirmationText.GetComponent<Animator>().SetTrigger("FadeOut");
        GameObject.Find("Cost").GetComponent<Animator>().SetTrigger("Return");
        eventSystem.SetActive(false);
        Invoke("RemoveButtons", 1);
        backCharacterButton.SetActive(true);
        StartCoroutine("WaitToReset");
    }

    public override void ButtonPressed()
    {

        if (!restoringPurchases)
        {
            // The store listener receives the current unlock array before any purchase or restore
            // is requested.
            Singleton<StoreListener>.Instance.unlockedCharacters = GameController.unlockedCharacters;

            // If no listed flag is set, firstPress is still cleared and nothing is bought; only a
            // WaitToReset run sets it again.
            if (firstPress)
            {
                firstPress = false;

                if (CharacterSelectObject.fishEquipped)
                {
                    BuyNonConsumable(kProductIDNonConsumable);
                }

                else if (CharacterSelectObject.octopusEquipped)
                {
                    BuyNonConsumable(kProductIDNonConsumable2);
                }

                else if (CharacterSelectObject.frozenTofuEquipped)
                {
                    BuyNonConsumable(kProductIDNonConsumable3);
                }

                else if (CharacterSelectObject.starfishEquipped)
                {
                    BuyNonConsumable(kProductIDNonConsumable4);
                }

                else if (CharacterSelectObject.onigiriEquipped)
                {
                    BuyNonConsumable(kProductIDNonConsumable5);
                }
            }
        }

        else if (firstPress2)
        {
            firstPress2 = false;
            Singleton<StoreListener>.Instance.RestorePurchases();
        }
        

    }

    /// <summary>
    /// Steps run in a different order from the No handler, but it ends in the same restored state.
    /// </summary>
    void RemoveButtons()
    {
        eventSystem.SetActive(true);
        changeCharacterButton.GetComponent<Button>().enabled = true;
        changeCharacterButton.GetComponent<Button>().Select();
        changeCharacterButton.GetComponent<Animator>().SetTrigger("Highlighted");
        scrollRect.GetComponent<ScrollRect>().enabled = true;
        ConfirmationText.SetActive(false);
        yesButton.GetComponent<Button>().interactable = true;
        noButton.GetComponent<Button>().interactable = true;

        restoringPurchases = false;
    }


    /// <summary>
    /// Public entry points that let other components re-arm either guard through its two-second
    /// coroutine.
    /// </summary>
    public void StartWaitToReset()
    {
        StartCoroutine(WaitToReset());
    }

    public void StartWaitToReset2()
    {
        StartCoroutine(WaitToReset2());
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time, so a zero time scale holds the guard down.
    /// </summary>
    IEnumerator WaitToReset()
    {
        yield return new WaitForSeconds(2);
        firstPress = true;
    }

    IEnumerator WaitToReset2()
    {
        yield return new WaitForSeconds(2);
        firstPress2 = true;
    }
}
