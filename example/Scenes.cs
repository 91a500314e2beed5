// Unity's part that its scene files played: lays out the objects that each scene's scripts find
// by name or hold in fields, and wires each button's onClick to the methods its scene calls.
// Scenes 2 (free gift) and 3 (gumball prize) have no scripts and stay empty.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Lays out each scene by index with a few helpers: Make creates and parents objects, At places
/// them, OnClick and Hidden attach Buttons, and Set fills fields by name.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Any index other than 0, 1 or 4 builds nothing.
	/// </summary>
	public static void Build (int index) {
		if (index == 0) {
			MainMenu ();
		} else if (index == 1) {
			Game ();
		} else if (index == 4) {
			CharacterSelect ();
		}
	}

	static void MainMenu () {
		Controller (GameController.GameState.MainMenu);
		Make ("AudioController").AddComponent<AudioSource> ();

		// The music button starts on the music_on sprite. Its UI component holds both sprites and
		// also answers the quit button.
		GameObject music = Make ("MusicButton");
		music.AddComponent<Image> ().sprite = Art ("music_on");
		UI ui = music.AddComponent<UI> ();
		ui.musicOffButton = Art ("music_off");
		ui.musicOnButton = Art ("music_on");
		OnClick (music, ui.MuteMusic);

		GameObject play = Make ("PlayButton");
		play.AddComponent<Animator> ();
		OnClick (play, play.AddComponent<PlayButton> ().ButtonPressed);
		OnClick (Make ("QuitButton"), ui.TapQuitButton);

		// The character select button shows its own object as content, with CharacterSelect as its
		// target state.
		GameObject charSelect = Make ("CharSelectButton");
		GUIButton charSelectButton = charSelect.AddComponent<GUIButton> ();
		charSelectButton.content = charSelect;
		charSelectButton.targetState = GameController.GameState.CharacterSelect;
		OnClick (charSelect, charSelectButton.ShowContent);

		SocialButtons (null);

		Scroller<CloudScrollerBackground> ("CloudBackgroundScroller", -750);
		Scroller<CloudScrollerMidground> ("CloudMidScroller", -750);
		Scroller<CloudScrollerForeground> ("CloudForegroundScroller", -750);
		Scroller<FogScroller> ("FogScroller", 500);
		Scroller<FogScrollerMain> ("Scroller", 500);
	}

	static void Game () {
		// The controller starts in MainMenu, and StartGame moves it to Playing. StartGame and
		// EndGame call ui, gameUIController, plateSpawner and gameOverScreen, so all four are
		// assigned in this scene.
		GameController gameController = Controller (GameController.GameState.MainMenu);
		UI ui = gameController.gameObject.AddComponent<UI> ();
		GameUIController gameUI = gameController.gameObject.AddComponent<GameUIController> ();
		gameController.ui = ui;
		gameController.gameUIController = gameUI;
		Make ("AudioController").AddComponent<AudioSource> ();
		Make ("EventSystem").AddComponent<EventSystem> ();
		Make ("Score").AddComponent<Text> ();
		ui.coinTextObject = Make ("CoinsText");
		ui.coinTextObject.AddComponent<Text> ();

		GameObject startScreen = Make ("StartScreen");
		Make ("Title", startScreen).AddComponent<Image> ();
		Make ("TapToStart", startScreen).AddComponent<Text> ().text = "Tap to start";

		// The ball and its arrows; the arrows and the pause button show when the round starts.
		GameObject ball = Make ("Ball");
		ball.AddComponent<Collider2D> ();
		BallControls ballControls = ball.AddComponent<BallControls> ();
		// fallHeight -3 lies below the plates at y -1. A step of 1 matches the spacing of the
		// plate and coin spawn points, so each arrow click moves the ball one column.
		ballControls.fallHeight = -3f;
		ballControls.step = 1f;
		gameUI.leftArrowButton = Hidden (Make ("LeftArrowButton"), ballControls.MoveLeft);
		// Each arrow image is a child of its button and starts with its Image disabled.
		gameUI.leftArrowImage = Make ("LeftArrowImage", gameUI.leftArrowButton);
		gameUI.rightArrowButton = Hidden (Make ("RightArrowButton"), ballControls.MoveRight);
		gameUI.rightArrowImage = Make ("RightArrowImage", gameUI.rightArrowButton);
		foreach (GameObject arrowImage in new[] { gameUI.leftArrowImage, gameUI.rightArrowImage }) {
			arrowImage.AddComponent<Image> ().enabled = false;
		}

		// The pause screen starts inactive. Listeners run in the order given: the pause button
		// shows the screen, pauses, then removes itself, and resume undoes these in the same
		// order.
		GameObject pauseScreen = Make ("PauseScreen", null, false);
		GameObject pause = Make ("PauseButton");
		GUIButton pauseButton = pause.AddComponent<GUIButton> ();
		pauseButton.content = pauseScreen;
		pauseButton.targetState = GameController.GameState.Paused;
		pauseButton.pauseButton = pause;
		gameUI.pauseButton = Hidden (pause, pauseButton.ShowContent, pauseButton.Pause, pauseButton.removePauseButton);
		GameObject resume = Make ("ResumeButton", pauseScreen);
		resume.AddComponent<Animator> ();
		GUIButton resumeButton = resume.AddComponent<GUIButton> ();
		resumeButton.content = pauseScreen;
		resumeButton.targetState = GameController.GameState.Playing;
		resumeButton.pauseButton = pause;
		OnClick (resume, resumeButton.RemoveContent, resumeButton.UnPause, resumeButton.enablePauseButton);

		Plates (gameController);
		Coins ();
		GameOver (gameController);
	}

	// A row of ten plates between the spawn edges at x -5 and 5, and a block pickup on each side.
	static void Plates (GameController gameController) {
		GameObject blocks = Make ("Blocks2");
		PlateSpawner spawner = blocks.AddComponent<PlateSpawner> ();
		gameController.plateSpawner = spawner;

		// The plate template is kinematic, so the host's bounce command treats a plate as standing
		// until its body turns Dynamic.
		GameObject plate = Engine.MakePrefab (Make ("Plate"));
		plate.AddComponent<CanvasGroup> ();
		plate.AddComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Kinematic;
		plate.AddComponent<Animator> ();
		plate.AddComponent<Collider2D> ();
		plate.AddComponent<Plate> ();
		GameObject effect = Engine.MakePrefab (Make ("BlockCollectEffect"));
		effect.AddComponent<ParticleSystem> ();

		// There are ten spawn points at x = i - 4.5 (-4.5, -3.5 ... 4.5), all at y -1, between the
		// side points at x -5 and 5. The spawner's fields go through Set because they may be
		// private, and a name the type lacks is skipped silently.
		Set (spawner, "initialSpawnPoints", Enumerable.Range (0, 10).Select (i => At (Make ("PlateSpawnPoint", blocks), i - 4.5f, -1f).transform).ToArray ());
		Set (spawner, "leftSpawnPoint", At (Make ("LeftSpawnPoint", blocks), -5f, -1f).transform);
		Set (spawner, "rightSpawnPoint", At (Make ("RightSpawnPoint", blocks), 5f, -1f).transform);
		Set (spawner, "plateObjectPrefab", plate);
		Set (spawner, "flipDelay", 10f);
		Set (spawner, "flipRate", 10f);
		Set (spawner, "platePickupRate", 15f);
		Set (spawner, "gameController", gameController);
		foreach (string side in new[] { "Left", "Right" }) {
			// Both pickups start inactive at x -3.5 and 3.5. The field name is built from the
			// side, so "Left" sets leftPlatePickup.
			GameObject pickup = At (Make (side + "PlatePickup", null, false), side == "Left" ? -3.5f : 3.5f, 0f);
			pickup.AddComponent<Collider2D> ();
			pickup.AddComponent<CanvasGroup> ();
			pickup.AddComponent<BlockPickup> ().blockCollectEffect = effect;
			Set (spawner, side.ToLower () + "PlatePickup", pickup);
		}
	}

	static void Coins () {
		Make ("CoinBallCanvas");
		GameObject coin = Engine.MakePrefab (Make ("Coin"));
		coin.AddComponent<Collider2D> ();
		coin.AddComponent<CoinPickup> ();
		GameObject spawnerObject = Make ("CoinSpawner");
		CoinSpawner spawner = spawnerObject.AddComponent<CoinSpawner> ();
		spawner.coinObject = coin;
		// There are ten coin points at x -4.5 to 4.5 and y 1, one above each plate column.
		spawner.spawnPositions = Enumerable.Range (0, 10).Select (i => At (Make ("CoinSpawnPoint", spawnerObject), i - 4.5f, 1f)).ToArray ();
	}

	// "GameOverScreen" is active throughout (it counts the time played); its panel shows at the end.
	static void GameOver (GameController gameController) {
		GameObject screen = Make ("GameOverScreen");
		// gift collects references to the panel's buttons, texts and coin pictures as they are
		// made below.
		DisableFreeGiftButtons gift = screen.AddComponent<DisableFreeGiftButtons> ();
		// The controller's gameOverScreen is this inactive panel, not the screen, so EndGame's
		// SetActive(true) shows the panel and everything made under it.
		GameObject panel = Make ("GameOverPanel", screen, false);
		gameController.gameOverScreen = panel;

		GameObject replay = Make ("ReplayButton", panel);
		replay.AddComponent<Animator> ();
		// The replay button runs the same PlayButton script as the menu's play button.
		OnClick (replay, replay.AddComponent<PlayButton> ().ButtonPressed);
		GameObject quit = Make ("QuitToMenuButton", panel);
		OnClick (quit, quit.AddComponent<QuitToMenuButton> ().ButtonPressed);

		// The settings screen starts inactive inside the panel. Its back button calls DisableThis
		// on its own GUIButton.
		GameObject settingsScreen = Make ("SettingsScreen", panel, false);
		GameObject settings = Make ("SettingsButton", panel);
		GUIButton settingsButton = settings.AddComponent<GUIButton> ();
		settingsButton.content = settingsScreen;
		settingsButton.settingsScreen = settingsScreen;
		settingsButton.targetState = GameController.GameState.GameOver;
		OnClick (settings, settingsButton.ShowContent);
		GameObject back = Make ("BackButtonSettings", settingsScreen);
		OnClick (back, back.AddComponent<GUIButton> ().DisableThis);

		GameObject sound = Make ("SoundButton", panel);
		sound.AddComponent<Image> ();
		MuteAudio muteAudio = sound.AddComponent<MuteAudio> ();
		// Sound and music here use their own MuteAudio and MuteMusic components, each holding its
		// on and off sprites, not the menu's UI component.
		muteAudio.soundsOffButton = Art ("sounds_off");
		muteAudio.soundsOnButton = Art ("sounds_on");
		OnClick (sound, muteAudio.ButtonPressed);
		GameObject music = Make ("MusicButton", panel);
		music.AddComponent<Image> ();
		MuteMusic muteMusic = music.AddComponent<MuteMusic> ();
		muteMusic.musicOffButton = Art ("music_off");
		muteMusic.musicOnButton = Art ("music_on");
		OnClick (music, muteMusic.ButtonPressed);

		SocialButtons (panel);

		GameObject freeGift = Make ("FreeGiftButton", panel);
		freeGift.AddComponent<Animator> ();
		// OnClick returns the Button it adds, which is what gift keeps.
		gift.freeGiftButton = OnClick (freeGift, freeGift.AddComponent<GUIButton> ().LoadFreeGift);
		gift.freeGiftButtonText = Make ("FreeGiftText", freeGift).AddComponent<Text> ();
		gift.promptAnimator = new RuntimeAnimatorController { name = "prompt" };
		gift.originalAnimator = new RuntimeAnimatorController { name = "original" };

		GameObject prize = Make ("GetAPrizeButton", panel);
		prize.AddComponent<Image> ();
		prize.AddComponent<Animator> ();
		gift.getAPrizeButton = OnClick (prize, prize.AddComponent<GumballButton> ().ButtonPressed);
		gift.getAPrizeButtonText = Make ("GetAPrizeText", prize).AddComponent<Text> ();
		gift.freeGiftIcon = Make ("button_freegift_icon", prize);
		gift.freeGiftIcon.AddComponent<Image> ();

		GameObject earn = Make ("EarnCoinsButton", panel);
		earn.AddComponent<Image> ();
		earn.AddComponent<Animator> ();
		EarnCoinsButton earnCoins = earn.AddComponent<EarnCoinsButton> ();
		gift.earnCoinsButton = OnClick (earn, earnCoins.ButtonPressed);
		Make ("button_freegift_icon (1)", earn).AddComponent<Image> ();

		// The coins counter, the one that counts up after an ad, and the bonus coins pictures.
		earnCoins.coinCounter = gift.coinCounter = Make ("CoinCounter", panel);
		earnCoins.coinCounter.AddComponent<Text> ();
		earnCoins.coinCounter.AddComponent<GameOverCoins> ();
		earnCoins.coinCounter2 = gift.coinCounter2 = Make ("CoinCounter2", panel, false);
		earnCoins.coinCounter2.AddComponent<Text> ().text = "0";
		earnCoins.coinImage = gift.coinImage = Make ("CoinImage", panel);
		earnCoins.coinImage2 = gift.coinImage2 = Make ("CoinImage2", panel, false);
		// These are six inactive pictures, BonusCoins1 to BonusCoins6; the first is also gift's
		// bonusCoinsfirst.
		GameObject[] bonus = Enumerable.Range (1, 6).Select (i => Make ("BonusCoins" + i, panel, false)).ToArray ();
		earnCoins.bonusCoins = gift.bonusCoins = gift.bonusCoinsfirst = bonus [0];
		earnCoins.bonusCoins2 = gift.bonusCoins2 = bonus [1];
		earnCoins.bonusCoins3 = gift.bonusCoins3 = bonus [2];
		earnCoins.bonusCoins4 = gift.bonusCoins4 = bonus [3];
		earnCoins.bonusCoins5 = gift.bonusCoins5 = bonus [4];
		earnCoins.bonusCoins6 = gift.bonusCoins6 = bonus [5];
	}

	static void CharacterSelect () {
		Controller (GameController.GameState.CharacterSelect);
		GameObject eventSystem = Make ("EventSystem");
		eventSystem.AddComponent<EventSystem> ();

		GameObject scrollRect = Make ("ScrollRect");
		scrollRect.AddComponent<ScrollRect> ();
		GameObject content = Make ("Content", scrollRect);
		for (int i = 1; i <= 6; i++) {
			// Six characters sit in a row inside Content at x 0, 150 ... 750. Each has a
			// Collider2D so the selector trigger can meet it.
			GameObject character = At (Make ("Character" + i, content), (i - 1) * 150f, 0f);
			character.AddComponent<Animator> ();
			character.AddComponent<Collider2D> ();
		}
		// The arrows are top-level objects that only hold the scroll rect in a field.
		GameObject leftArrow = Arrow ("ArrowLeft_Static", scrollRect);
		GameObject rightArrow = Arrow ("ArrowRight_Static", scrollRect);

		GameObject characterName = Make ("CharacterName");
		characterName.AddComponent<Text> ();
		GameObject cost = Make ("Cost");
		cost.AddComponent<Text> ();
		cost.AddComponent<Animator> ();
		GameObject confirmationText = Make ("ConfirmationText", null, false);
		confirmationText.AddComponent<Text> ();
		confirmationText.AddComponent<Animator> ();
		GameObject effect = Make ("PurchaseEffect");
		effect.AddComponent<ParticleSystem> ();

		GameObject back = Make ("BackCharacter");
		OnClick (back, back.AddComponent<GUIButton> ().RemoveContent);

		// The yes and no buttons are active throughout, hidden by their animators until "Intro".
		GameObject change = Make ("ChangeCharacterButton");
		change.AddComponent<Image> ();
		change.AddComponent<Animator> ();
		ChangeCharacterButton changeButton = change.AddComponent<ChangeCharacterButton> ();
		OnClick (change, changeButton.ButtonPressed);
		GameObject yes = Make ("YesButton");
		yes.AddComponent<Animator> ();
		ConfirmCharacterPurchaseYes yesButton = yes.AddComponent<ConfirmCharacterPurchaseYes> ();
		OnClick (yes, yesButton.ButtonPressed);
		GameObject no = Make ("NoButton");
		no.AddComponent<Animator> ();
		ConfirmCharacterPurchaseNo noButton = no.AddComponent<ConfirmCharacterPurchaseNo> ();
		OnClick (no, noButton.ButtonPressed);
		GameObject restore = Make ("RestorePurchases");
		GUIButton restoreButton = restore.AddComponent<GUIButton> ();
		OnClick (restore, restoreButton.ButtonPressed);

		// Set fills whichever of these fields each prompt class declares and skips the rest, so
		// one list serves all three. That is why both spellings of the confirmation text field are
		// tried.
		foreach (Component prompt in new Component[] { changeButton, yesButton, noButton }) {
			Set (prompt, "effect", effect);
			Set (prompt, "changeCharacterButton", change);
			Set (prompt, "yesButton", yes);
			Set (prompt, "noButton", no);
			Set (prompt, "scrollRect", scrollRect);
			Set (prompt, "confirmationText", confirmationText);
			Set (prompt, "ConfirmationText", confirmationText);
			Set (prompt, "backCharacterButton", back);
			Set (prompt, "leftArrow", leftArrow);
			Set (prompt, "rightArrow", rightArrow);
			Set (prompt, "eventSystem", eventSystem);
			Set (prompt, "restoreTransactionsButton", restore);
		}
		// The restore button's own references are public fields with a 2 suffix, set directly.
		restoreButton.confirmationText2 = confirmationText;
		restoreButton.backCharacterButton2 = back;
		restoreButton.yesButton2 = yes;
		restoreButton.noButton2 = no;
		restoreButton.restoreTransactionsButton2 = restore;
		restoreButton.eventSystem2 = eventSystem;

		// The trigger in the middle of the row: the character scrolled into it is the centred one.
		GameObject selector = Make ("CharacterSelector");
		selector.AddComponent<Collider2D> ();
		CharacterSelectObject select = selector.AddComponent<CharacterSelectObject> ();
		select.content = content;
		// The character list starts empty. The selector's texts are the name and cost labels made
		// above.
		select.characterList = new List<Character> ();
		select.purchaseButton = change;
		select.currentTextMessage = characterName.GetComponent<Text> ();
		select.currentCostMessage = cost.GetComponent<Text> ();
		select.playButtonSprite = Art ("play_button");
		select.purchaseButtonSprite = Art ("purchase_button");
	}

	/// <summary>
	/// Each scene makes its own GameController on an object named "GameController", the name
	/// BallControls looks up in Start.
	/// </summary>
	static GameController Controller (GameController.GameState state) {
		GameController gameController = Make ("GameController").AddComponent<GameController> ();
		gameController.currentState = state;
		return gameController;
	}

	// The Twitter and Facebook buttons, in the menu and on the game over panel.
	static void SocialButtons (GameObject parent) {
		GameObject leaderboard = Make ("LeaderboardButton", parent);
		OnClick (leaderboard, leaderboard.AddComponent<HighScoreButton> ().ButtonPressed);
		GameObject twitter = Make ("TwitterButton", parent);
		OnClick (twitter, twitter.AddComponent<TwitterButton> ().ButtonPressed);
		GameObject facebook = Make ("FacebookButton", parent);
		OnClick (facebook, facebook.AddComponent<FacebookButton> ().ButtonPressed);
	}

	// An arrow that scrolls the characters.
	static GameObject Arrow (string name, GameObject scrollRect) {
		GameObject arrow = Make (name);
		GUIButton arrowButton = arrow.AddComponent<GUIButton> ();
		arrowButton.scrollRectCharacters = scrollRect;
		OnClick (arrow, arrowButton.ShowContent);
		return arrow;
	}

	// Two background tiles; the script on the first moves both.
	static void Scroller<T> (string name, float offset) where T : Component, new() {
		Make (name).AddComponent<T> ();
		Make (name + "_2").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (offset, 0f);
	}

	/// <summary>
	/// The parent is set before activation. An object left active under an inactive parent, like
	/// ReplayButton under GameOverPanel, stays inactive in the hierarchy until the parent turns on.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent == null ? null : parent.transform);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Sets the world position with z 0 and returns the object for chaining.
	/// </summary>
	static GameObject At (GameObject go, float x, float y) {
		go.transform.position = new Vector3 (x, y, 0f);
		return go;
	}

	/// <summary>
	/// Adds one Button and its listeners in the given order, which is the order a click calls them.
	/// </summary>
	static Button OnClick (GameObject go, params UnityAction[] calls) {
		Button button = go.AddComponent<Button> ();
		foreach (UnityAction call in calls) {
			button.onClick.AddListener (call);
		}
		return button;
	}

	// A button whose image, button and animator are off until GameUIController.ShowButtons.
	static GameObject Hidden (GameObject go, params UnityAction[] calls) {
		// The listeners are attached before the Button is disabled; while it is off, the host's
		// click command refuses it.
		OnClick (go, calls).enabled = false;
		go.AddComponent<Image> ().enabled = false;
		go.AddComponent<Animator> ().enabled = false;
		return go;
	}

	// Blank placeholder art.
	static Sprite Art (string name) {
		// Only the name is set, which is what the host's show command prints for an Image.
		return new Sprite { name = name };
	}

	// Sets a field as Unity's loader does from the scene file, private [SerializeField] ones too.
	static void Set (object target, string field, object value) {
		// Private fields declared on a base class are not found by this lookup. A field the type
		// lacks is skipped without error, while a value of the wrong type makes SetValue throw.
		FieldInfo info = target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (info != null) {
			info.SetValue (target, value);
		}
	}
}
