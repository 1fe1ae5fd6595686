/*
 * Stores the player's score balance and shop unlocks in PlayerPrefs, so both persist between
 * sessions; buying an item deducts its price from the balance and sets a ShopItem:id flag to 1.
 */
using Bloodstone.Core;
using GooglePlayGames;
using UnityEngine;

public class PlayerWallet : Singleton<PlayerWallet>
{
	void Awake()
	{
		// Unlock default ball
		UnlockItem(0, 0);
	}

	public int PlayerScore
	{
		get
		{
			return PlayerPrefs.GetInt("PlayerScore");
		}
		set
		{
			AchievementManager.ReportScoreProgress();
			PlayerPrefs.SetInt("PlayerScore", value);
		}
	}

	public bool IsItemUnlocked(int itemId)
	{
		var itemName = string.Format("ShopItem:{0}", itemId);
		return PlayerPrefs.GetInt(itemName) != 0;
	}

	/// <summary>
	/// Example: a balance of 50 and a price of 30 leave a balance of 20; an item already owned
	/// returns true and is not charged again.
	/// </summary>
	public bool UnlockItem(int itemId, int scoreToUnlock)
	{
		if(IsItemUnlocked(itemId))
		{
			return true;
		}

		if(PlayerScore < scoreToUnlock)
		{
			return false;
		}


		var itemName = string.Format("ShopItem:{0}", itemId);

		PlayerScore -= scoreToUnlock;
		PlayerPrefs.SetInt(itemName, 1);
		AchievementManager.ReportShopBuy();
		return true;
	}
}
