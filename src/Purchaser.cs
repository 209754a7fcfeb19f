using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's in-app purchases over the store. A purchase's callback runs only once the store
/// says it was paid; a restore gives back each non-consumable paid for before.
/// </summary>
public class Purchaser
{
	private static Purchaser instance;
	public static Purchaser Instance
	{
		get
		{
			if (instance == null)
				instance = new Purchaser();
			return instance;
		}
	}

	// [0] removes ads, [1] unlocks all characters.
	public string[] InAppIds_NonConsumable = { AdConstants.packageName + ".removeads", AdConstants.packageName + ".unlockallcharacters" };

	public void BuyProductID(string productId, Action onSuccess)
	{
		StoreController.InitiatePurchase(productId, paid =>
		{
			if (paid)
				onSuccess();
			else
				Debug.Log("Purchase failed: " + productId);
		});
	}

	public void RestorePurchases()
	{
		StoreController.RestoreTransactions(Restored);
	}

	void Restored(string productId)
	{
		if (productId == InAppIds_NonConsumable[0])
			AdConstants.disableAds();
		else if (productId == InAppIds_NonConsumable[1])
			for (int i = 0; i < 12; i++)
				PrefabsContainer.instance.gameConstants.UnlockPlayer(i);
	}
}
