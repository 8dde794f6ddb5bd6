using UnityEngine;

/// <summary>
/// The cash/gem panel (the top bar's CashGemPanelMain). It opens on its choice of gems or cash
/// (CashGemBuy); either choice shows that kind's packs (CashGemPanelSub), whose buttons buy through
/// InAppHandler. Closing the panel gives back the screen it was opened over.
/// </summary>
public class InAppScreenHandler : MonoBehaviour
{
	public GameObject choicePanel;
	public GameObject packsPanel;
	public GameObject gemPacks;
	public GameObject cashPacks;
	public tk2dUIItem[] gemPackButtons;
	public tk2dUIItem[] cashPackButtons;
	public tk2dUIItem btnRemoveAds;

	private Constants.Android_Scene openedOver;

	void Awake()
	{
		for(int i = 0; i < gemPackButtons.Length; i++)
		{
			int pack = i;
			gemPackButtons[i].OnClick += () => InAppHandler.BuyGemPack(pack);
		}
		for(int i = 0; i < cashPackButtons.Length; i++)
		{
			int pack = i;
			cashPackButtons[i].OnClick += () => InAppHandler.BuyCashPack(pack);
		}
		btnRemoveAds.OnClick += InAppHandler.BuyRemoveAds;
	}

	void OnEnable()
	{
		openedOver = Constants.Current_Scene;
		Constants.Current_Scene = Constants.Android_Scene.STORE_CASHGEM_PANEL;
		choicePanel.SetActive(true);
		packsPanel.SetActive(false);
	}

	void OnDisable()
	{
		Constants.Current_Scene = openedOver;
	}

	public void OnBuyCoinClicked()
	{
		showPacks(true);
	}

	public void OnBuyCashClicked()
	{
		showPacks(false);
	}

	private void showPacks(bool gems)
	{
		choicePanel.SetActive(false);
		packsPanel.SetActive(true);
		gemPacks.SetActive(gems);
		cashPacks.SetActive(!gems);
		Constants.Current_Scene = Constants.Android_Scene.STORE_CASHGEM_BUY;
	}
}
