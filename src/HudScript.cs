using UnityEngine;

/// <summary>
/// The gameplay HUD (tagged Hud): pause and resume, the store in play, the result screen, the level
/// label and the health bar. While enabled it turns the player's game over into the fail result.
/// </summary>
public class HudScript : MonoBehaviour
{
	public GameObject pausePanel;
	public GameObject TutorialPanel;
	public GameObject store;
	public GameObject resultScreen;
	public EnemySpawnManager spawnManager;
	public PowerMineScript powerMines;
	public Transform healthBar;
	public TextMesh txtLevel;
	public Camera hudCamera;

	void OnEnable()
	{
		PlayerScript.OnGameOver += onGameOver;
	}

	void OnDisable()
	{
		PlayerScript.OnGameOver -= onGameOver;
	}

	void onGameOver()
	{
		Constants.isGameOver = true;
		resultScreen.SetActive(true);
	}

	public void OnPausePressed()
	{
		Methods.pauseGame();
	}

	public void OnResumePressed()
	{
		Methods.resumeGame();
		pausePanel.SetActive(false);
	}

	public void onBackPause()
	{
		Methods.pauseGame();
		pausePanel.SetActive(true);
	}

	public void showStore()
	{
		Constants.StoreFromMenu = false;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		store.SetActive(true);
	}

	/// <summary>
	/// Back to play: the store hides, the HUD shows and the level's wave starts.
	/// </summary>
	public void onStoreClosed()
	{
		store.SetActive(false);
		gameObject.SetActive(true);
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		Methods.getPlayer().GetComponent<PlayerScript>().updatePlayerDetails();
		spawnManager.startSpawning();
	}

	public void lvlComplete()
	{
		resultScreen.SetActive(true);
	}

	public void resetPowers()
	{
		powerMines.resetPower();
	}

	public void updateHUD()
	{
		txtLevel.text = PreferenceManager.getLevelNumber().ToString();
	}

	/// <summary>
	/// The bar's width is the health over the saved maximum, e.g. 50 of 100 gives 0.5; never below 0.
	/// </summary>
	public void updateHealthBar(float health)
	{
		Vector3 scale = healthBar.localScale;
		healthBar.localScale = new Vector3(Mathf.Max(0, health / PreferenceManager.getPlayeHealth()), scale.y, scale.z);
	}

	public void disableEnableHudCamera()
	{
		hudCamera.enabled = true;
	}
}
