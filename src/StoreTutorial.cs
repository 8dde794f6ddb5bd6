/*
 * Runs a one-time, step-by-step store tutorial. If it has already been shown, enabling it
 * deactivates it at once. Otherwise it locks every store button's collider, shows the welcome
 * dialog and listens for gun and shield upgrade events. Continue handlers and the upgrade events
 * move through the steps in order: welcome, gun upgrade, shield upgrade, completion. Each step
 * unlocks only the button it wants pressed and pulses it with looping tweens. The last step
 * unlocks all buttons and records the tutorial as shown.
 */
using UnityEngine;

public class StoreTutorial : MonoBehaviour {
	/// <summary>
	/// Dimmed background behind the dialogs, hidden while the user has to tap a real store button.
	/// </summary>
	public GameObject bg;
	public GameObject welcomeDialog;
	public GameObject upgradeGunDialog;
	public GameObject upgradeGunDetailsDialog;
	public GameObject upgradeGunArrow;
	public GameObject upgradeGunSuccessDialog;
	public GameObject upgradeShieldDetailDialog;
	public GameObject upgradeShieldArrow;
	public GameObject upgradeShieldSuccessDialog;
	public GameObject tutorialCompleteDialog;
	
	public tk2dUIItem btnBack;
	public tk2dUIItem btnGunLeft;
	public tk2dUIItem btnGunRight;
	public tk2dUIItem btnHealthUpgrade;
	public tk2dUIItem btnShieldUpgrade;
	public tk2dUIItem btnUpgradeGun;
	public tk2dUIItem btnBuyGun;
	public tk2dUIItem btnSelectGun;
	public tk2dUIItem btnPlay;
	
	void Awake () {
	}
	
	void OnEnable()
	{
		// Returning early skips the subscriptions below; removing handlers that were never added
		// in OnDisable does nothing.
		if(PreferenceManager.getStoreTutorialShown())
		{
			gameObject.SetActive(false);
			return;
		}
		else
		{
			disableColliders();
			bg.SetActive(true);
			welcomeDialog.SetActive(true);
		}
		NewStoreScript.OnGunUpgraded += OnGunUpgraded;
		NewStoreScript.OnShieldUpgraded += OnShieldUpgraded;
	}
	
	void OnDisable()
	{
		NewStoreScript.OnGunUpgraded -= OnGunUpgraded;
		NewStoreScript.OnShieldUpgraded -= OnShieldUpgraded;
	}
	
	void OnWelcomeContinuePressed()
	{
		welcomeDialog.SetActive(false);
		// Only the gun upgrade button is unlocked, so it is the one button that can advance the
		// tutorial.
		enableCollider(btnUpgradeGun.gameObject, true);
		upgradeGunDialog.SetActive(true);
	}
	
	void OnUpgradeGunContinuePressed()
	{
		upgradeGunDialog.SetActive(false);
		bg.SetActive(false);
		upgradeGunDetailsDialog.SetActive(true);
		// Ping-pong loops run until cancelled; OnGunUpgraded cancels the button's scale tween and
		// resets its scale to one.
		LeanTween.scale(btnUpgradeGun.gameObject, new Vector3(1.2f,1.2f,1.2f), 0.5f).setLoopPingPong();
		LeanTween.moveX(upgradeGunArrow, upgradeGunArrow.transform.position.x - 30f, 0.5f).setLoopPingPong();
	}
	
	/// <summary>
	/// Raised by the store after a gun upgrade. It ends the gun step and locks the upgrade button
	/// again.
	/// </summary>
	void OnGunUpgraded()
	{
		LeanTween.cancel(btnUpgradeGun.gameObject);
		btnUpgradeGun.transform.localScale = Vector3.one;
		upgradeGunDetailsDialog.SetActive(false);
		enableCollider(btnUpgradeGun.gameObject, false);
		bg.SetActive(true);
		upgradeGunSuccessDialog.SetActive(true);
	}
	
	void OnGunUpgradeSuccessContinue()
	{
		upgradeGunSuccessDialog.SetActive(false);
		bg.SetActive(true);
		// Only the shield upgrade button is unlocked for the next step.
		enableCollider(btnShieldUpgrade.gameObject, true);
		upgradeShieldDetailDialog.SetActive(true);
	}
	
	void OnUpgradeShieldContinuePressed()
	{
		upgradeShieldDetailDialog.SetActive(false);
		bg.SetActive(false);
		LeanTween.scale(btnShieldUpgrade.gameObject, new Vector3(1.2f,1.2f,1.2f), 0.5f).setLoopPingPong();
		LeanTween.moveX(upgradeShieldArrow, upgradeShieldArrow.transform.position.x - 30f, 0.5f).setLoopPingPong();
		upgradeShieldArrow.SetActive(true);
	}
	
	/// <summary>
	/// Raised by the store after a shield upgrade. It stops the pulse, locks the button and shows
	/// the success dialog.
	/// </summary>
	void OnShieldUpgraded()
	{
		LeanTween.cancel(btnShieldUpgrade.gameObject);
		btnShieldUpgrade.transform.localScale = Vector3.one;
		upgradeShieldDetailDialog.SetActive(false);
		enableCollider(btnShieldUpgrade.gameObject, false);
		upgradeShieldSuccessDialog.SetActive(true);
		bg.SetActive(true);
		upgradeShieldArrow.SetActive(false);
	}
	
	void OnShieldUpgradeSuccessContinue()
	{
		upgradeShieldSuccessDialog.SetActive(false);
		tutorialCompleteDialog.SetActive(true);
	}
	
	void OnCompleteTutorialContinue()
	{
		tutorialCompleteDialog.SetActive(false);
		bg.SetActive(false);
		enableColliders();
		// Saving the flag makes every later OnEnable deactivate the tutorial immediately.
		PreferenceManager.setStoreTutorialShowin();
	}
	
	private void disableColliders()
	{
		enableCollider(btnBack.gameObject, false);
		enableCollider(btnGunLeft.gameObject, false);
		enableCollider(btnGunRight.gameObject, false);
		enableCollider(btnHealthUpgrade.gameObject, false);
		enableCollider(btnShieldUpgrade.gameObject, false);
		enableCollider(btnUpgradeGun.gameObject, false);
		enableCollider(btnBuyGun.gameObject, false);
		enableCollider(btnSelectGun.gameObject, false);
		enableCollider(btnPlay.gameObject, false);
	}
	
	public void enableColliders()
	{
		enableCollider(btnBack.gameObject, true);
		enableCollider(btnGunLeft.gameObject, true);
		enableCollider(btnGunRight.gameObject, true);
		enableCollider(btnHealthUpgrade.gameObject, true);
		enableCollider(btnShieldUpgrade.gameObject, true);
		enableCollider(btnUpgradeGun.gameObject, true);
		enableCollider(btnBuyGun.gameObject, true);
		enableCollider(btnSelectGun.gameObject, true);
		enableCollider(btnPlay.gameObject, true);
	}
	
	/// <summary>
	/// Turning off only the collider stops the button from receiving collider-based input while it
	/// stays visible.
	/// </summary>
	private void enableCollider(GameObject btn, bool isEnabled)
	{
		btn.collider.enabled = isEnabled;
	}
}
