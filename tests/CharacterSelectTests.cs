using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Xunit;

public class CharacterSelectTests : GameTest {

	public CharacterSelectTests () {
		Play ("click CharSelectButton");
	}

	string[] Unlocked => PlayerPrefsX.GetStringArray ("CharactersUnlocked");

	[Fact]
	public void ArrowsScrollAndTheCentredCharacterShowsItsNameAndCost () {
		Play ("click ArrowRight_Static");
		Assert.Equal (0.2f, Object ("ScrollRect").GetComponent<ScrollRect> ().horizontalNormalizedPosition, 3);
		Play ("enter CharacterSelector Character2");
		Assert.Equal ("Puffer Fish", TextOf ("CharacterName"));
		Assert.Equal ("$ 0.99", TextOf ("Cost"));
		Assert.True (Object ("Character2").GetComponent<Animator> ().bools ["Centered"]);
		Play ("exit CharacterSelector Character2", "click ArrowLeft_Static", "enter CharacterSelector Character1");
		Assert.Equal ("Squid", TextOf ("CharacterName"));
		Assert.Equal ("Play", TextOf ("Cost"));
		Assert.False (Object ("Character2").GetComponent<Animator> ().bools ["Centered"]);
		Assert.Contains ("scene 0 loaded", Play ("click BackCharacter"));
	}

	[Fact]
	public void EscapeReturnsToTheMenu () {
		Assert.Contains ("scene 0 loaded", Play ("key Escape"));
	}

	[Fact]
	public void TheSquidIsAlwaysOwnedAndStartsARound () {
		Assert.Contains ("scene 1 loaded", Play ("enter CharacterSelector Character1", "click ChangeCharacterButton"));
		Assert.Equal ("Default", PlayerPrefs.GetString ("Character"));
	}

	[Fact]
	public void BuyingUnpaidUnlocksNothingAndYesWorksAgainAfterTwoSeconds () {
		Play ("enter CharacterSelector Character3", "click ChangeCharacterButton");
		Assert.Equal ("Buy Character?", TextOf ("ConfirmationText"));
		Assert.Contains ("Intro", Object ("YesButton").GetComponent<Animator> ().triggers);
		Play ("wait 1");
		Assert.Contains ("store: octopus not paid", Play ("click YesButton"));
		Assert.DoesNotContain ("store", Play ("click YesButton"));
		Assert.Equal ("", Unlocked [1]);
		Play ("wait 2");
		Assert.Contains ("store: octopus not paid", Play ("click YesButton"));
		Play ("click NoButton", "wait 1");
		Assert.False (Object ("ConfirmationText").activeSelf);
		Assert.True (Object ("YesButton").GetComponent<Button> ().interactable);
		Assert.True (Object ("ChangeCharacterButton").GetComponent<Button> ().enabled);
		Assert.Contains ("Buy Character?", Play ("click ChangeCharacterButton", "show ConfirmationText"));
	}

	[Fact]
	public void APaidCharacterIsUnlockedSavedAndPlayable () {
		StandInStore.Paid.Add ("pufferfish");
		Play ("enter CharacterSelector Character2", "click ChangeCharacterButton", "wait 1", "click YesButton");
		Assert.Equal ("Puffer Fish", Unlocked [0]);
		Assert.Equal ("Puffer Fish", GameController.unlockedCharacters [0]);
		Assert.True (Object ("PurchaseEffect").GetComponent<ParticleSystem> ().isPlaying);
		Play ("wait 1");
		Assert.False (Object ("ConfirmationText").activeSelf);
		Assert.True (Object ("NoButton").GetComponent<Button> ().interactable);
		Assert.Equal ("Play", TextOf ("Cost"));
		Assert.Contains ("scene 1 loaded", Play ("click ChangeCharacterButton"));
		Assert.Equal ("Puffer Fish", PlayerPrefs.GetString ("Character"));
	}

	[Fact]
	public void RestorePurchasesAsksTheStore () {
		Play ("click RestorePurchases");
		Assert.Equal ("Restore Purchases?", TextOf ("ConfirmationText"));
		Play ("wait 1");
		Assert.Contains ("store: 0 purchases restored", Play ("click YesButton"));
		Assert.Equal ("", Unlocked [4]);
	}
}
