/*
 * Switches the store from its main panel to the gun or ship upgrade panel when the matching button
 * is clicked, hiding the main panel each time. Click handlers are attached on enable and detached
 * on disable.
 */
using UnityEngine;

public class SharkStoreScript : MonoBehaviour {
    public GameObject panelMain;
    public GameObject panelGunUpgrade;
    public GameObject panelShipUpgrade;
    public tk2dUIItem btnGunUpgrade;
    public tk2dUIItem btnShipUpgrade;

    void OnEnable () {
         btnGunUpgrade.OnClick +=OnGunUpgradeClicked;
         btnShipUpgrade.OnClick +=OnShipUpgradeClicked;
    }
    void OnDisable () {
        btnGunUpgrade.OnClick -=OnGunUpgradeClicked;
        btnShipUpgrade.OnClick -=OnShipUpgradeClicked;
    }

    void OnGunUpgradeClicked()
    {
        panelMain.SetActive(false);
        panelGunUpgrade.SetActive(true);
    }
    void OnShipUpgradeClicked()
    {
        panelMain.SetActive(false);
        panelShipUpgrade.SetActive(true);
    }
}
