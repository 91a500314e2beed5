/*
 * Drives the game-over screen's free gift and coin buttons. Play time is counted once per second
 * into both a static counter and the TimePlayed preference. The unlock target grows with the
 * stored prize count: 120, 480, 1800, then 3600 seconds. Each frame in the GameOver state, the
 * free gift button shows as ready once time reaches the target and shows a countdown before that.
 * The earn-coins button appears while fewer than 100 coins are earned, and the prize button
 * replaces it from 100 on. CoinsAnimation and CoinCounterChange count the coin display up by 20,
 * and the static coinChange flag hands that count to Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DisableFreeGiftButtons : MonoBehaviour {

    public Button freeGiftButton;
    public Text freeGiftButtonText;
    public Button getAPrizeButton;
    public Text getAPrizeButtonText;
    public Button earnCoinsButton;
    GameController gameController;
    /// <summary>
    /// Static and shared across instances; loaded from TimePlayed in Start and incremented
    /// alongside it.
    /// </summary>
    static public int timeElapsedInSeconds = 0;
    /// <summary>
    /// Seconds of play needed before the free gift unlocks; each assignment to numberOfPrizes
    /// overwrites it.
    /// </summary>
    public int targetUnlockTimeSeconds = 120;
    int minutes;
    int hours;
    int seconds;
    public bool testValues;
    public static bool freeGiftEnabled = false;
    private bool prizeButtonEnabled;
    public Button restartButton;
    public Button mainMenuButton;
    public Button settingsButton;

    public RuntimeAnimatorController promptAnimator;
    public RuntimeAnimatorController originalAnimator;

    public GameObject freegiftIcon;

    public static bool adWatched;

    public GameObject coinCounter;
    public GameObject test;

    public bool showAd = false;

    public GameObject coinImage;
    public GameObject coinImage2;
    public GameObject coinCounter2;
    public GameObject bonusCoins;
    public static bool hideButton;
    public static bool coinChange;
    public GameObject freeGiftIcon;

    public GameObject bonusCoinsfirst;
    public GameObject bonusCoins2;
    public GameObject bonusCoins3;
    public GameObject bonusCoins4;
    public GameObject bonusCoins5;
    public GameObject bonusCoins6;

    int _numberOfPrizes;
    /// <summary>
    /// Assigning a value picks the unlock target: 0 prizes gives 2 minutes, 1 gives 8, 2 gives 30,
    /// and 3 or more give an hour. A negative value leaves the target unchanged.
    /// </summary>
    public int numberOfPrizes
    {
        get
        {
            return _numberOfPrizes;
        }

        set
        {
            _numberOfPrizes = value;

            if(_numberOfPrizes == 0)
            {
                targetUnlockTimeSeconds = 120;
            }

            else if (_numberOfPrizes == 1)
            {
                targetUnlockTimeSeconds = 480;
            }

            else if (_numberOfPrizes == 2)
            {
                targetUnlockTimeSeconds = 1800;
            }

            else if (_numberOfPrizes >= 3)
            {
                targetUnlockTimeSeconds = 3600;
            }
        }
    }

    void Start()
    {
        if (!PlayerPrefs.HasKey("TimePlayed"))
        {
            PlayerPrefs.SetInt("TimePlayed", 0);
        }

        // The setter runs in both branches, so the target starts out matching the saved prize
        // count.
        if (!PlayerPrefs.HasKey("NumberPrizes"))
        {
            PlayerPrefs.SetInt("NumberPrizes", 0);
            numberOfPrizes = 0;
        }

        else
        {
            numberOfPrizes = PlayerPrefs.GetInt("NumberPrizes");
        }

        // This override holds only until ShowFreeGiftCountdown reassigns numberOfPrizes, which
        // resets the target.
        if (testValues == true)
        {
            targetUnlockTimeSeconds = 10;
        }

        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        timeElapsedInSeconds = PlayerPrefs.GetInt("TimePlayed");
        
        // The first tick runs at once, then one every second.
        InvokeRepeating("TicOneSecond", 0f, 1f);

    }

    void Update()
    {
        // CoinsAnimation sets this flag when 100 or more coins are earned. It is cleared before
        // the count starts, so each request runs the count once.
        if (coinChange)
        {
            coinChange = false;

            StartCoroutine(CoinCounterChange());
            
        }


        if (gameController.currentState == GameController.GameState.GameOver)
        {
            if (timeElapsedInSeconds >= targetUnlockTimeSeconds)
            {
                ShowFreeGiftButton();
            }

            else
            {
                ShowFreeGiftCountdown();
            }

            // Below 100 earned coins, and unless hidden, the earn-coins button is shown and the
            // prize button is removed. Nothing here runs once EarnCoinsButton.buttonPressed is
            // set.
            if (PlayerPrefs.GetInt("Coins Earned") < 100 && EarnCoinsButton.buttonPressed == false)
            {
                if (EarnCoinsButton.hideButton == false)
                {
                    earnCoinsButton.gameObject.SetActive(true);
                    earnCoinsButton.gameObject.GetComponent<Animator>().enabled = true;
                    earnCoinsButton.enabled = true;
                    earnCoinsButton.gameObject.GetComponent<Image>().enabled = true;
                    // Found by name every frame. The object must exist, or Find returns null and
                    // the call throws.
                    GameObject.Find("button_freegift_icon (1)").GetComponent<Image>().enabled = true;
                    earnCoinsButton.interactable = true;
                    getAPrizeButton.gameObject.GetComponent<Animator>().enabled = false;
                    getAPrizeButtonText.text = string.Empty;
                    getAPrizeButton.gameObject.SetActive(false);

                    prizeButtonEnabled = false;
                }

                
           
            }

            else
            {
                // From 100 earned coins the prize button takes over. The bonus coin objects are
                // hidden, and the second counter shows the earned total in yellow.
                if (EarnCoinsButton.buttonPressed == false)
                {
                    bonusCoinsfirst.SetActive(false);
                    bonusCoins2.SetActive(false);
                    bonusCoins3.SetActive(false);
                    bonusCoins4.SetActive(false);
                    bonusCoins5.SetActive(false);
                    bonusCoins6.SetActive(false);

                    coinCounter2.GetComponent<Text>().text =  PlayerPrefs.GetInt("Coins Earned").ToString();
                    coinCounter2.GetComponent<Text>().color = Color.yellow;
                    earnCoinsButton.enabled = false;

                    prizeButtonEnabled = true;
                    earnCoinsButton.gameObject.GetComponent<Animator>().enabled = false;


                    earnCoinsButton.gameObject.GetComponent<Image>().enabled = true;
                    earnCoinsButton.gameObject.SetActive(false);


                    getAPrizeButton.gameObject.SetActive(true);

                    getAPrizeButton.gameObject.GetComponent<Animator>().enabled = true;
                    getAPrizeButton.enabled = true;
                    getAPrizeButton.interactable = true;
                    getAPrizeButton.gameObject.GetComponent<Image>().enabled = true;

                    freeGiftIcon.GetComponent<Image>().enabled = true;

                    getAPrizeButtonText.fontSize = 136;
                    getAPrizeButtonText.alignment = TextAnchor.UpperCenter;
                    getAPrizeButtonText.resizeTextMaxSize = 136;
                    getAPrizeButtonText.text = "Win a prize for 100";
                
                }
            }



            
        }
    }



    /// <summary>
    /// Adds 1 to the displayed number twenty times at 0.1 second steps, giving +20 over about two
    /// seconds. The text must parse as an integer. The final value is then copied to the main
    /// counter.
    /// </summary>
    public IEnumerator CoinCounterChange()
    {
        for (int i = 0; i < 20; i++)
        {
            coinCounter2.GetComponent<Text>().text = (int.Parse(coinCounter2.GetComponent<Text>().text) + 1).ToString();
            yield return new WaitForSeconds(0.1f);
        }


        // Color takes channels from 0 to 1, so each byte value is divided by 255.
        coinCounter2.GetComponent<Text>().color = new Color(255/255.0f, 242/255.0f, 62/255.0f);
        coinCounter.GetComponent<Text>().text = coinCounter2.GetComponent<Text>().text;
        bonusCoins.SetActive(false);
    }

    void TicOneSecond()
    {
        // The preference and the static counter are both advanced, so they stay equal after Start
        // loads one from the other.
        PlayerPrefs.SetInt("TimePlayed", (PlayerPrefs.GetInt("TimePlayed") + 1));
        timeElapsedInSeconds++;
    }



    /// <summary>
    /// Swaps the main counter for the animated one, starting from the same value. Under 100 earned
    /// coins it counts up by itself. Otherwise it sets coinChange, and Update's CoinCounterChange
    /// does the count.
    /// </summary>
    public IEnumerator CoinsAnimation(GameObject bonusCoinsOld, GameObject bonusCoins, GameObject coinImage, GameObject coinImage2, GameObject coinCounter, GameObject coinCounter2)
    {
        bonusCoinsOld.SetActive(false);
        bonusCoins.SetActive(true);
        coinImage.SetActive(false);
        coinCounter.SetActive(false);
        coinCounter2.SetActive(true);
        coinImage2.SetActive(true);
        coinCounter2.GetComponent<Text>().text = coinCounter.GetComponent<Text>().text;
        coinCounter2.GetComponent<Text>().color = Color.white;



        if (PlayerPrefs.GetInt("Coins Earned") < 100 )
        {
            for (int i = 0; i < 20; i++)
            {
                coinCounter2.GetComponent<Text>().text = (int.Parse(coinCounter2.GetComponent<Text>().text) + 1).ToString();
                yield return new WaitForSeconds(0.1f);
               
            }

            coinCounter2.GetComponent<Text>().color = new Color(255 / 255.0f, 242 / 255.0f, 62 / 255.0f);
            coinCounter.GetComponent<Text>().text = coinCounter2.GetComponent<Text>().text;
            bonusCoins.SetActive(false);
        }

        else
        {
            coinChange = true;
        }

        yield return new WaitForSeconds(0.01f);
    }





    /// <summary>
    /// Swaps in the prompt animator and marks the gift as available through the static
    /// freeGiftEnabled flag.
    /// </summary>
    void ShowFreeGiftButton()
    {
        freeGiftButton.gameObject.GetComponent<Animator>().runtimeAnimatorController = promptAnimator;
        freeGiftButton.enabled = true;
        freeGiftButtonText.fontSize = 239;
        freeGiftButtonText.alignment = TextAnchor.MiddleCenter;
        freeGiftButtonText.resizeTextMaxSize = 239;
        freeGiftButtonText.text = "Free Gift";
        freeGiftButton.interactable = true;
        freeGiftEnabled = true;
    }

    void ShowFreeGiftCountdown()
    {
        // Re-reading the prize count re-runs the setter, so the target follows prize changes made
        // elsewhere.
        numberOfPrizes = PlayerPrefs.GetInt("NumberPrizes");
        freeGiftButton.gameObject.GetComponent<Animator>().runtimeAnimatorController = originalAnimator;
        freeGiftEnabled = false;
        freeGiftButton.enabled = false;
        freeGiftButton.interactable = false;
        freeGiftButtonText.resizeTextMaxSize = 239;
        freeGiftButtonText.horizontalOverflow = HorizontalWrapMode.Overflow;
        freeGiftButtonText.alignment = TextAnchor.MiddleCenter;

        // Remaining time is split into parts. With target 480 and 100 elapsed, 380 seconds remain:
        // 6 minutes, 0 hours, 20 seconds, shown as 0h: 6m: 20s. With 3600 and 0 elapsed, 60
        // minutes become 1h: 0m: 0s.
        minutes = (targetUnlockTimeSeconds - timeElapsedInSeconds) / 60;

        hours = minutes / 60;

        seconds = (targetUnlockTimeSeconds - timeElapsedInSeconds) % 60;
        minutes = minutes % 60;
        freeGiftButtonText.text = "Free Gift in " + hours + "h: " + minutes + "m: " + seconds + "s";
    }


}
