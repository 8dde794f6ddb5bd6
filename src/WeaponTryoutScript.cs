/*
 * Decides in Awake whether to offer a weapon tryout, which happens only on levels that are
 * multiples of 6 and only if some gun from CurrentWeaponTryout up to 4 is still locked. Otherwise
 * the object hides itself. The first locked id found becomes CurrentWeaponTryout, which
 * BuyWeaponDialogScript later reads. Okay sets the tryout flag, stores the currently selected gun
 * in Constants.PrevWeaponId and equips the tryout gun.
 */
using UnityEngine;

public class WeaponTryoutScript : MonoBehaviour
{ 
    public tk2dUIItem btnOkay;
    bool foundLockedGun;
    private const int TRYOUT_WEAPON_ID = 2;
    private const int TOTAL_WEAPONS = 4;
    private const int DIALOG_SHOW_AFTER_EVERY_X_LEVEL = 6;
    void Awake()
    {

        // Level 12 passes and level 13 hides; level 0 also passes, since 0 % 6 is 0.
        if(PreferenceManager.getLevelNumber()%DIALOG_SHOW_AFTER_EVERY_X_LEVEL != 0)
        {
        this.gameObject.SetActive(false);
        return;
        }
        if(PreferenceManager.CurrentWeaponTryout > TOTAL_WEAPONS)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // The search starts at the stored id, so guns with lower ids are never offered again.
        for(int i=PreferenceManager.CurrentWeaponTryout; i<= TOTAL_WEAPONS; i++)
       {
            if(!PreferenceManager.getIsGunUnLocked(i))
            {
                foundLockedGun = true;
                PreferenceManager.CurrentWeaponTryout = i;
                break;
            }
        }
        
        if(!foundLockedGun)
        {
            this.gameObject.SetActive(false);
            return;
        }
    }

    void OnEnable()
    {
        btnOkay.OnClick +=OnOkayClicked;
    }

    void OnDisable()
    {
        btnOkay.OnClick -=OnOkayClicked;
    }

    void OnOkayClicked()
    {
        Constants.isWeaponTryOut = true;
        Constants.PrevWeaponId = PreferenceManager.getSelectedGun();
        PreferenceManager.setSelectedGun(PreferenceManager.CurrentWeaponTryout);
        this.gameObject.SetActive(false);
    }
}
