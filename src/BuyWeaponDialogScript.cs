/*
 * Shows a purchase prompt for the weapon being tried out, and picks the model and listed price
 * from PreferenceManager.CurrentWeaponTryout each time the dialog is enabled. Yes charges 80
 * percent of the listed price in coins and unlocks the gun when the player can afford it,
 * otherwise it opens the coin dialog. No just hides the dialog. Button handlers are attached on
 * enable and removed on disable, so repeated showings don't stack them.
 */
using UnityEngine;

public class BuyWeaponDialogScript : MonoBehaviour 
{
    private const float DISCOUNT_PERCENTAGE = 80;
    public tk2dUIItem btnYes;
    public tk2dUIItem btnNo;
    public TextMesh priceText;
    public GameObject [] GunModels;
    public GameObject coinDialog;
    private int prevModelId;
    private int currentModelId;
    
	// Use this for initialization
	void Awake () 
    {
	
	}

    void OnEnable()
    {
        btnYes.OnClick += OnYesClicked;
        btnNo.OnClick += OnNoClicked;
        // currentModelId is the tryout id minus one, and the price table and GunModels subtract
        // one more, so tryout id 3 gives currentModelId 2 and array index 1.
        currentModelId = PreferenceManager.CurrentWeaponTryout-1;
        priceText.text = STATCONSTANTS.gunCoinPrice[currentModelId-1].ToString() + " Diamonds?";
        // Hides the model recorded by the last Yes click (index 0 before any click) before showing
        // the current one.
        GunModels[prevModelId].SetActive(false);
        GunModels[currentModelId-1].SetActive(true);
    }

    void OnDisable()
    {
        btnYes.OnClick-=OnYesClicked;
        btnNo.OnClick-=OnNoClicked;
    }

    void OnYesClicked()
    {
      // Example: a listed price of 50 gives RoundToInt(50 * 80 / 100) = 40 coins.
      int discountedPrice =   Mathf.RoundToInt(STATCONSTANTS.gunCoinPrice[currentModelId-1] * DISCOUNT_PERCENTAGE/100);
        if ( PreferenceManager.getPlayerCoins() >= discountedPrice)
        {
            // The unlock uses currentModelId itself, not the minus-one array index.
            PreferenceManager.setIsGunUnLocked(currentModelId, true);
            PreferenceManager.decrementPlayerCoins(discountedPrice);
        }
        else
        {
            coinDialog.SetActive(true);
        }
        // Recorded whether or not the purchase went through, so the next OnEnable hides this
        // model.
        prevModelId = currentModelId-1;
    }

    void OnNoClicked()
    {
        this.gameObject.SetActive(false);
    }
}
