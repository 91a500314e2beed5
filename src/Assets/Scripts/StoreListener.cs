/*
 * A Unity IAP listener for the five character purchases. The constructor registers each product as
 * non-consumable and starts initialization. OnInitialized stores the controller and extensions;
 * without them BuyProductID reports failure to confirmPurchase and RestorePurchases skips the
 * restore. A processed purchase unlocks the character in its product's slot, saves the list under
 * "CharactersUnlocked" and tells confirmPurchase.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreListener : IStoreListener {

	// Non-consumable product identifiers and the characters they unlock, by slot.
	static readonly string[] productIDs = { "pufferfish", "octopus", "frozentofu", "starfish", "onigiri" };
	static readonly string[] characterNames = { "Puffer Fish", "Octopus", "Frozen Tofu", "Starfish", "Onigiri" };

	public ConfirmCharacterPurchaseYes confirmPurchase;
	/// <summary>
	/// This starts as the same array object as GameController.unlockedCharacters, so both writes in
	/// ProcessPurchase change one array unless a field is later reassigned.
	/// </summary>
	public string[] unlockedCharacters = GameController.unlockedCharacters;

	IStoreController storeController;
	IExtensionProvider storeExtensionProvider;

	public StoreListener () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		foreach (string productID in productIDs) {
			builder.AddProduct (productID, ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize (this, builder);
	}

	public void BuyProductID (string productId) {
		Product product = storeController == null ? null : storeController.products.WithID (productId);
		if (product != null && product.availableToPurchase) {
			storeController.InitiatePurchase (product);
		} else {
			Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			confirmPurchase.StartWaitToReset ();
		}
	}

	public void RestorePurchases () {
		if (storeExtensionProvider != null) {
			storeExtensionProvider.GetExtension<IAppleExtensions> ().RestoreTransactions (result => Debug.Log ("RestorePurchases continuing: " + result));
		}
		// StartWaitToReset2 runs right after the restore request, and also when the store never
		// initialized; the restore callback only logs.
		confirmPurchase.StartWaitToReset2 ();
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
		storeExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		// The slot is the product's index: "octopus" gives 1, so "Octopus" is stored in slot 1.
		int slot = Array.IndexOf (productIDs, args.purchasedProduct.definition.id);
		unlockedCharacters [slot] = characterNames [slot];
		GameController.unlockedCharacters [slot] = characterNames [slot];
		PlayerPrefsX.SetStringArray ("CharactersUnlocked", GameController.unlockedCharacters);
		confirmPurchase.HandleProcessPurchase ();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		Debug.Log ("OnPurchaseFailed: FAIL. Product: " + product.definition.id + ", PurchaseFailureReason: " + failureReason);
		confirmPurchase.StartWaitToReset ();
	}
}
