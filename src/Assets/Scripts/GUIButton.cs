/*
 * Base for the menu and in-game buttons. Much of its behaviour is chosen by the GameObject's name
 * rather than by subclass. Start caches the GameController and static references to the main-menu
 * buttons, all found by name; subclasses that need gameController call base.Start. In build index
 * 1, Update turns P or joystick button 15 into pause on other buttons and into resume on
 * ResumeButton. ShowContent and RemoveContent toggle the content panel and copy targetState into
 * the GameController. Pause and UnPause change Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GUIButton : MonoBehaviour {
	public GameObject content;
	protected GameController gameController;
	/// <summary>
	/// Whenever content is set, this value is written into gameController.currentState by both
	/// ShowContent and RemoveContent.
	/// </summary>
	public GameController.GameState targetState;

	public GameObject pauseButton;
	public static GameObject charSelectButton;
	public static GameObject playButton;
	public static GameObject leaderboardButton;
	public static GameObject facebookButton;
	public static GameObject twitterButton;
	public GameObject settingsScreen;
	public GameObject scrollRectCharacters;
	public GameObject leftArrow2;
	public GameObject rightArrow2;
	public GameObject backCharacterButton2;
	public GameObject restoreTransactionsButton2;
	public GameObject yesButton2;
	public GameObject noButton2;
	public GameObject confirmationText2;
	public GameObject eventSystem2;

	/// <summary>
	/// Set by the RestorePurchases branch of ButtonPressed. Nothing in this class clears it.
	/// </summary>
	public static bool restoringPurchases = false;
	// Use this for initialization
	public virtual void Start () {
		// GameObject.Find returns null for missing or inactive objects, so these statics stay null
		// if a button is hidden when Start runs.
		charSelectButton = GameObject.Find ("CharSelectButton");
		playButton = GameObject.Find ("PlayButton");
		leaderboardButton = GameObject.Find ("LeaderboardButton");
		facebookButton = GameObject.Find ("FacebookButton");
		twitterButton = GameObject.Find ("TwitterButton");
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Joystick1Button15) || Input.GetKeyDown(KeyCode.P)) {
			// Pausing is limited to the gameplay scene (build index 1) and to times when the game
			// is not over.
			if (gameObject.name != "ResumeButton" && !BallControls.gameOver) {
				if (SceneManager.GetActiveScene ().buildIndex == 1) {
					ShowContent ();
					Pause ();
					removePauseButton ();
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Joystick1Button15) || Input.GetKeyDown(KeyCode.P)) {
			if (gameObject.name == "ResumeButton" && !BallControls.gameOver) {
				if (SceneManager.GetActiveScene ().buildIndex == 1) {
					RemoveContent ();
					UnPause ();
					enablePauseButton ();

					// Returns the resume button to its 1.4 scale after resuming.
					ResizeButton (1.4f);
				}
			}
		}
	}
	
	/// <summary>
	/// The base press only handles RestorePurchases. It swaps the back and restore buttons for a
	/// Yes/No prompt and deactivates the event system. One second later, enableButtonPress
	/// reactivates it and selects No; Invoke runs on scaled time.
	/// </summary>
	public virtual void ButtonPressed() {
		if(gameObject.name == "RestorePurchases"){
			restoringPurchases = true;
			confirmationText2.SetActive (true);
			confirmationText2.GetComponent<Text> ().text = "Restore Purchases?";
			backCharacterButton2.SetActive (false);
			yesButton2.SetActive (true);
			noButton2.SetActive(true);
			restoreTransactionsButton2.SetActive (false);
			yesButton2.GetComponent<Animator>().SetTrigger("Intro");
			noButton2.GetComponent<Animator>().SetTrigger("Intro");
			gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
			GameObject.Find ("Cost").GetComponent<Animator> ().SetTrigger ("Remove");
			eventSystem2.SetActive (false);
			Invoke ("enableButtonPress", 1);
		}
	}
	
	/// <summary>
	/// CharSelectButton loads scene 4 instead of activating content, yet targetState is still
	/// assigned. Without content, the arrows move the character scroll by 0.2 of its normalized
	/// range, so a position of 0.5 becomes 0.7 for the right arrow.
	/// </summary>
	public virtual void ShowContent()
	{
		if (content != null) {
			if (gameObject.name == "ResumeButton") {
				GameObject.Find ("ResumeButton").GetComponent<Animator> ().Rebind ();
			}
			else if (gameObject.name == "SettingsButton") {
				settingsScreen.SetActive (true);
				GameObject.Find ("BackButtonSettings").GetComponent<Button>().Select();
			}
			if (gameObject.name != "CharSelectButton") {
				content.SetActive (true);
			}
			if (gameObject.name == "CharSelectButton") {
				SceneManager.LoadScene(4);
			}
			gameController.currentState = targetState;
		} else if (gameObject.name == "ArrowRight_Static" || gameObject.name == "ArrowLeft_Static") {
			if (gameObject.name == "ArrowRight_Static") {
				float leftRight = scrollRectCharacters.GetComponent<ScrollRect> ().horizontalNormalizedPosition;
				scrollRectCharacters.GetComponent<ScrollRect> ().horizontalNormalizedPosition = leftRight + .2f;
			}
			if (gameObject.name == "ArrowLeft_Static") {
				float leftRight = scrollRectCharacters.GetComponent<ScrollRect> ().horizontalNormalizedPosition;
				scrollRectCharacters.GetComponent<ScrollRect> ().horizontalNormalizedPosition = leftRight - .2f;
			}
		}
	}
	
	/// <summary>
	/// BackCharacter loads scene 0 even when content is null. Deselecting on resume leaves no
	/// button focused once the pause panel closes.
	/// </summary>
	public virtual void RemoveContent()
	{
		if (content != null) {
			if (gameObject.name == "ResumeButton") {
				GameObject.Find ("ResumeButton").GetComponent<Animator> ().Rebind ();
				GameObject.Find ("EventSystem").GetComponent<EventSystem> ().SetSelectedGameObject (null);
			}
			content.SetActive (false);
			gameController.currentState = targetState;
		}
		if (gameObject.name == "BackCharacter") {
			SceneManager.LoadScene (0);
		}
	}

	public void Pause()
	{
		// Start is re-run to refresh the name lookups and gameController. Because Start is
		// virtual, this calls a subclass override when one exists.
		Start ();
		gameController.paused = true;
		// A time scale of 0 also stalls WaitForSeconds and Invoke timers until UnPause sets it
		// back to 1.
		Time.timeScale = 0f;
		GameObject.Find ("ResumeButton").GetComponent<Button> ().Select ();
		GameObject.Find ("ResumeButton").GetComponent<Animator> ().SetTrigger ("Highlighted");
	}

	public void UnPause()
	{
		Start ();
		gameController.paused = false;
		Time.timeScale = 1f;
	}

	public virtual void removePauseButton(){
		pauseButton.SetActive (false);
	}
	
	public virtual void enablePauseButton(){
		pauseButton.SetActive (true);
	}

	public void DisableThis(){
		// The replay button is selected before the parent is hidden, so controller focus has
		// somewhere to go.
		if (gameObject.name == "BackButtonSettings") {
			GameObject.Find ("ReplayButton").GetComponent<Button>().Select();
		}
		gameObject.transform.parent.gameObject.SetActive(false);
	}

	public virtual void LoadFreeGift(){
		// Scene 2 loads only while the free gift is enabled; otherwise the call does nothing.
		if(DisableFreeGiftButtons.freeGiftEnabled)
			SceneManager.LoadScene (2);

	}

	public virtual void ResizeButton(float _size){
		transform.localScale = new Vector3 (_size, _size, _size);
	}

	void enableButtonPress(){
		eventSystem2.SetActive (true);
		noButton2.GetComponent<Button> ().Select ();
	}
}
