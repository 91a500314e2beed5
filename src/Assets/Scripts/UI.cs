/*
 * Scene-level UI controller. Awake finds screens and the AudioController by name, hides the
 * character-select canvas, and in build index 1 caches the coin text. Start applies the saved
 * MuteMusic setting and shows the coin total. Update writes the GameController's time string to
 * Score each frame in scene 1, and lowers the music once after GameOverScreen sets halfVolume. The
 * remaining public methods are UI event handlers for loading scenes, quitting, opening social
 * pages, hiding screens and toggling music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;


public class UI : MonoBehaviour {
	
	public GameObject coinTextObject;
	GameObject scoreText;
	GameObject pausebtn;
	GameObject startScreen;
	GameObject gameoverUI;
	public GameObject charSelect;

	Image[] imgCon;
	Text[] txtCon;
	
	GameController gameController;
	Text coinText;
	
	void Awake()
	{
		gameoverUI = GameObject.Find ("GameOverScreen");
		pausebtn = GameObject.Find("PauseButton");
		scoreText = GameObject.Find("Score");
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
		startScreen = GameObject.Find("StartScreen");
		// The field is declared further down but must be set here, because Start and Update read
		// it.
		audioSource = GameObject.Find ("AudioController").GetComponent<AudioSource> ();

		if (charSelect != null) {
			charSelect.GetComponent<Canvas> ().enabled = false;
			charSelect.transform.GetChild (0).gameObject.SetActive (false);
		}

		// coinTextObject is only read in the gameplay scene, so other scenes may leave it
		// unassigned.
		if (SceneManager.GetActiveScene ().buildIndex == 1) {
			coinText = coinTextObject.GetComponent<Text> ();
		}
	
	}

	void Start ()
	{
		// Only the exact text "True" mutes; any other value sets full volume.
		muteAllMusic = "True" == PlayerPrefs.GetString("MuteMusic");
		if (muteAllMusic) {
			audioSource.volume = 0f;
		}
		else {
			audioSource.volume = 1f;
		}
		// Reset on each scene start so the ball input state doesn't carry over from the previous
		// scene.
		BallControls.pressedOnce = false;
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			coinText.text = "" + PlayerPrefs.GetInt ("Coins Earned");
		}
	}

	public bool halfVolume;

	// Update is called once per frame
	void Update ()
	{
		// The flag is consumed once. Music drops to 0.3 only when the stored value is exactly
		// "False", so a muted or missing setting leaves the volume alone.
		if (halfVolume) {
			halfVolume = false;
			if (PlayerPrefs.GetString ("MuteMusic") == "False") {
				audioSource.volume = .3f;
			}
		}
		
		if (SceneManager.GetActiveScene().buildIndex == 1) {
			scoreText.GetComponent<Text>().text = gameController.GetCurrentTime();
		}
	}

	public Sprite musicOffButton;
	public Sprite musicOnButton;
	private bool muteAllMusic;
	private AudioSource audioSource;

	public void TapPlayButton()
	{
		SceneManager.LoadScene(1);
	}
	
	public void TapQuitButton()
	{
		Application.Quit();
	}
	
	public void GameOverScreen()
	{
		RemovePauseButton();
		halfVolume = true;
	}

	/// <summary>
	/// Static, so it can be called without a UI reference; it finds CoinsText by name on every
	/// call.
	/// </summary>
	public static void UpdateCoinText() {
		GameObject.Find ("CoinsText").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("Coins Earned");
	}

	public void RemoveGameOverScreen()
	{

		// Only components are disabled and the objects stay active; components that are already
		// disabled are left as they are.
		imgCon = gameoverUI.GetComponentsInChildren<Image>();
		foreach (Image img in imgCon)
		{
			if (img.enabled) {
				img.enabled = false;
			}
		}

		txtCon = gameoverUI.GetComponentsInChildren<Text>();
		foreach (Text txt in txtCon)
		{
			if (txt.enabled) {
				txt.enabled = false;
			}
		}
	}
	
	public void RemovePauseButton()
	{
		Image image = pausebtn.GetComponent<Image>();
		image.enabled = false;

		txtCon = pausebtn.GetComponentsInChildren<Text>();
		foreach (Text txt in txtCon)
		{
			if (txt.enabled) {
				txt.enabled = false;
			}
		}
	}

	public void RemoveStartScreen()
	{		
		//hide title of game
		imgCon = startScreen.GetComponentsInChildren<Image>();
		// Each Image and Text is flipped rather than only hidden, so a second call restores the
		// start screen's original visibility.
		foreach (Image img in imgCon)
		{
			if (img.enabled) {
				img.enabled = false;
			}
			else
				img.enabled = true;
		}
		txtCon = startScreen.GetComponentsInChildren<Text>();
		foreach (Text txt in txtCon)
		{
			if (txt.enabled) {
				txt.enabled = false;
			}
			else
				txt.enabled = true;
		}
	}

	public void ShowLeaderboards()
	{
		GameCenterScript.ShowScoreUI ();
	}
	
	public void ShowTwitter()
	{
		if (gameController.currentState == GameController.GameState.MainMenu || gameController.currentState == GameController.GameState.GameOver)
			Application.OpenURL ("https://twitter.com/examplestudiogames");

	}
		
	public void ShowFacebook()
	{
		if (gameController.currentState == GameController.GameState.MainMenu || gameController.currentState == GameController.GameState.GameOver)
			Application.OpenURL ("https://www.facebook.com/examplestudio");
	}
	
	public void PostTwitter()
	{

		if (gameController.currentState != GameController.GameState.MainMenu && gameController.currentState == GameController.GameState.GameOver) {
		}
	}


	public void WaitToBack(){  
		GameObject.Find ("Char_Select").GetComponent<Canvas> ().enabled = false;
		GameObject.Find ("Char_Select").transform.GetChild(0).gameObject.SetActive(false);

	}

	/// <summary>
	/// Toggles from the value loaded in Start, then both disables the AudioController's AudioSource
	/// and sets the volume. The result is saved so a later Start reapplies it.
	/// </summary>
	public void MuteMusic() {
		muteAllMusic = !muteAllMusic;
		if (muteAllMusic)
			GetComponent<Image> ().sprite = musicOffButton;
		else
			GetComponent<Image> ().sprite = musicOnButton;
		
		PlayerPrefs.SetString ("MuteMusic", muteAllMusic.ToString());
		GameObject.Find ("AudioController").GetComponent<AudioSource>().enabled = !muteAllMusic;
		audioSource.volume = muteAllMusic ? 0f : 1f;
	}

	/// <summary>
	/// Unlike GUIButton.LoadFreeGift, this loads scene 2 without checking whether the free gift is
	/// enabled.
	/// </summary>
	public void LoadFreeGift(){
		SceneManager.LoadScene (2);
	}
}
