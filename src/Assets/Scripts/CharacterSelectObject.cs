/*
 * Builds the character carousel from a text resource and responds to whichever character object
 * passes through this object's trigger. Start reads one character per line into characterList and
 * sizes the scroll content. Entering the trigger sets the static equip flags for that character,
 * staying in it updates the name, button sprite and price text, and leaving it clears the centered
 * animation. Pressing Escape during the CharacterSelect state loads scene 0 once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CharacterSelectObject : MonoBehaviour {

	private TextAsset txt;
	public string[] characterLines;
	public GameObject content;
	public GameObject gameController;
	public List<Character> characterList;
	public GameObject purchaseButton;

	public Text currentTextMessage;
	public Text currentCostMessage;

	/// <summary>
	/// These are static, so any script can read the chosen character without a reference to this
	/// instance; OnTriggerEnter2D sets one of these six true and the other five false.
	/// </summary>
	public static bool squidEquipped = false;
	public static bool fishEquipped = false;
	public static bool octopusEquipped = false;
	public static bool frozenTofuEquipped = false;
	public static bool starfishEquipped = false;
	public static bool onigiriEquipped = false;

	public Sprite playButtonSprite;
	public Sprite purchaseButtonSprite;

	bool pressedOnce;


	// Use this for initialization
	void Start () {
		pressedOnce = false;

		// Makes sure the saved selection exists: on first run it stores Default.
		if(!PlayerPrefs.HasKey("Character")){
			PlayerPrefs.SetString("Character", "Default");
		}

		//Retrieves and parses the character text file
		txt = Resources.Load("characterText") as TextAsset;
		// Splits on the newline character; each line is expected as name,cost,spriteName, with the
		// cost parsed as a float and the sprite loaded by name from Sprites/Placeholders under
		// Resources.
		characterLines = txt.text.Split("\n"[0]);
		gameController = GameObject.Find("GameController");
		// Content width is 150 per line, less one line, and height is 450, so seven lines give 900
		// by 450.
		content.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 ((characterLines.Length - 1) * 150, 450);
		for (int i = 0; i < characterLines.Length; i++) {
			Character tempCharacter = new Character (characterLines [i].Split (","[0]) [0], float.Parse (characterLines [i].Split (","[0]) [1]), Resources.Load<Sprite> ("Sprites/Placeholders/" + characterLines [i].Split (","[0]) [2]));
			characterList.Add (tempCharacter);
		}
	}

	// Update is called once per frame
	void Update () {

		// Acts only while the controller is in the CharacterSelect state; pressedOnce stops later
		// frames from calling LoadScene again before the scene change happens.
		if (Input.GetKeyDown (KeyCode.Escape) && gameController.GetComponent<GameController> ().currentState == GameController.GameState.CharacterSelect && pressedOnce == false) {
			pressedOnce = true;
			SceneManager.LoadScene (0);
		}

	}

	/// <summary>
	/// Only objects named Character1 to Character6 change the flags, and each also fires Squish;
	/// any other name leaves the flags as they were.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Character1") {
			squidEquipped = true;
			fishEquipped = false;
			octopusEquipped = false;
			frozenTofuEquipped = false;
			starfishEquipped = false;
			onigiriEquipped = false;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		}
		if(col.gameObject.name == "Character2"){
			squidEquipped = false;
			fishEquipped = true;
			octopusEquipped = false;
			frozenTofuEquipped = false;
			starfishEquipped = false;
			onigiriEquipped = false;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		}
		else if (col.gameObject.name == "Character3") {
			squidEquipped = false;
			fishEquipped = false;
			octopusEquipped = true;
			frozenTofuEquipped = false;
			starfishEquipped = false;
			onigiriEquipped = false;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		} else if (col.gameObject.name == "Character4") {
			squidEquipped = false;
			fishEquipped = false;
			octopusEquipped = false;
			frozenTofuEquipped = true;
			starfishEquipped = false;
			onigiriEquipped = false;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		} else if (col.gameObject.name == "Character5") {
			squidEquipped = false;
			fishEquipped = false;
			octopusEquipped = false;
			frozenTofuEquipped = false;
			starfishEquipped = true;
			onigiriEquipped = false;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		} else if (col.gameObject.name == "Character6") {
			squidEquipped = false;
			fishEquipped = false;
			octopusEquipped = false;
			frozenTofuEquipped = false;
			starfishEquipped = false;
			onigiriEquipped = true;
			col.gameObject.GetComponent<Animator>().SetTrigger("Squish");
		}
	}

	void OnTriggerStay2D(Collider2D col){
		// Maps the object name to a list slot: Character3 gives 3 - 1 = 2, which is the third
		// parsed line.
		currentTextMessage.text = characterList[int.Parse(col.name.Replace("Character", string.Empty))-1].Name;
		// A character counts as owned if it is the saved Character, Squid, or any of entries 0
		// through 4 of the CharactersUnlocked array read through PlayerPrefsX; owned characters
		// show a white Play label, and all others show the yellow price.
		if (currentTextMessage.text == PlayerPrefs.GetString ("Character") || currentTextMessage.text == "Squid" || currentTextMessage.text == PlayerPrefsX.GetStringArray ("CharactersUnlocked") [0] || currentTextMessage.text == PlayerPrefsX.GetStringArray ("CharactersUnlocked") [1] || currentTextMessage.text == PlayerPrefsX.GetStringArray ("CharactersUnlocked") [2] || currentTextMessage.text == PlayerPrefsX.GetStringArray ("CharactersUnlocked") [3] || currentTextMessage.text == PlayerPrefsX.GetStringArray ("CharactersUnlocked") [4]) {
			purchaseButton.GetComponent<Image> ().sprite = playButtonSprite;
			currentCostMessage.color = Color.white;
			currentCostMessage.text = "Play";
		} else {
			purchaseButton.GetComponent<Image> ().sprite = purchaseButtonSprite;
			currentCostMessage.color = Color.yellow;
			currentCostMessage.text = "$ " + characterList [int.Parse (col.name.Replace ("Character", string.Empty)) - 1].Cost.ToString ();	
		}
		col.gameObject.GetComponent<Animator> ().SetBool ("Centered", true);
		// Moves the object to the end of its parent's child order so the UI draws it over its
		// neighbours.
		col.gameObject.transform.SetAsLastSibling ();
	}

	void OnTriggerExit2D(Collider2D col){
		// Clears a Squish trigger that has not been consumed yet, so it does not fire after the
		// object has left.
		col.gameObject.GetComponent<Animator> ().ResetTrigger ("Squish");
		col.gameObject.GetComponent<Animator> ().SetBool ("Centered", false);
	}

	void SelectPurchase()
	{
	}


}
