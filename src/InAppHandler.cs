using System;
using UnityEngine;
using Billing;

/// <summary>
/// Buys the store's packs through the payment service. A paid pack is credited, then announced by
/// CashPurchased (gems or cash); a paid remove-ads is only announced by AdStatusRecieved, whose
/// listener (the top bar) hides the banner and marks ads removed. An unpaid one changes nothing.
/// </summary>
public class InAppHandler
{
	public static event Action<int> CashPurchased;
	public static event Action<bool> AdStatusRecieved;

	// The pack table: product ids and what each one credits.
	public static readonly string[] GEM_PACK_IDS = { "gems_pack_1", "gems_pack_2", "gems_pack_3" };
	public static readonly int[] GEM_PACK_AMOUNTS = { 50, 150, 400 };
	public static readonly string[] CASH_PACK_IDS = { "cash_pack_1", "cash_pack_2", "cash_pack_3" };
	public static readonly int[] CASH_PACK_AMOUNTS = { 2000, 6000, 15000 };
	public const string REMOVE_ADS_ID = "remove_ads";

	public static void BuyGemPack(int pack)
	{
		buyPack(GEM_PACK_IDS[pack], GEM_PACK_AMOUNTS[pack], PreferenceManager.incrementPlayerCoins);
	}

	public static void BuyCashPack(int pack)
	{
		buyPack(CASH_PACK_IDS[pack], CASH_PACK_AMOUNTS[pack], PreferenceManager.incrementPlayerCash);
	}

	public static void BuyRemoveAds()
	{
		BillingService.Purchase(REMOVE_ADS_ID, paid =>
		{
			if(paid)
			{
				if(AdStatusRecieved != null)
				{
					AdStatusRecieved(true);
				}
			}
		});
	}

	private static void buyPack(string productId, int amount, Action<int> credit)
	{
		BillingService.Purchase(productId, paid =>
		{
			if(paid)
			{
				credit(amount);
				if(CashPurchased != null)
				{
					CashPurchased(amount);
				}
			}
		});
	}
}
