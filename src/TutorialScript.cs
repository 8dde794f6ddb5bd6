/*
 * Runs a one-time gameplay tutorial built around four enemy kills. If the tutorial has not been
 * shown, enabling it finds the spawn manager, shows the welcome dialog, pauses through the HUD,
 * counts enemy kills and sets the enemy totals to four. Otherwise it deactivates itself. Each
 * continue handler resumes play and, after a delay, starts the next step. The steps are movement
 * help, then two sharks, then an instruction dialog after the second kill and one more shark.
 * After the third kill comes a kill-shot dialog and one more shark, and after the fourth the
 * tutorial completes.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	/// <summary>
	/// Must equal the sharks spawned, 2 + 1 + 1 = 4, or the completion step is never reached.
	/// </summary>
	private const int TOTAL_ENEMIES = 4;
	
	public PlayerScript player;
	public HudScript hud;
	
	public GameObject bg;
	public GameObject welcomeDialog;
	public GameObject moveDialog;
	public GameObject tutorialCompleteDialog;
	public GameObject instructionDialogue;
	public GameObject killMoreDialog;
	public GameObject instructionArrow;
	public GameObject btnAirstrike;
	public GameObject btnInVul;
	public GameObject btnMines;
	public GameObject btnHealthUp;
	public GameObject btnPowerUp;
	public GameObject tutorial2Dialog;
	
	private EnemySpawnManager spawnManager;
	private int killCounter;
	
	void Start () {
	}
	
	void OnEnable()
	{
		if(!PreferenceManager.getGameTutorialShowin())
		{
			// Needs an object tagged SpawnManager with an EnemySpawnManager in the scene.
			spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
			welcomeDialog.SetActive(true);
			hud.OnPausePressed();
			BaseSharkScript.OnEnemyKilled += SharkKilled;
			LMC.g_enemyUnitsRemaining = TOTAL_ENEMIES;
			Constants.totalEnemies = TOTAL_ENEMIES;
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		BaseSharkScript.OnEnemyKilled -= SharkKilled;
	}
	
	void showTutorialTwo()
	{
		hud.OnPausePressed();
		tutorial2Dialog.SetActive(true);
	}
	
	void onTutorial2DialogPressed()
	{
		enableAllBtns();
		tutorial2Dialog.SetActive(false);
		hud.OnResumePressed();
		bg.SetActive(false);
	}
	
	public void OnWelcomeContinuePressed()
	{
		hud.OnResumePressed();
		welcomeDialog.SetActive(false);
		bg.SetActive(false);
		hud.onStoreClosed();
		disableAllBtns();
		// The movement dialog appears 3 s after play resumes.
		Invoke("showMovementDialog", 3f);
	}
	
	public void showMovementDialog()
	{
		bg.SetActive(true);
		moveDialog.SetActive(true);
		hud.OnPausePressed();
	}
	
	public void OnTouchContinuePressed()
	{
		bg.SetActive(false);
		moveDialog.SetActive(false);
		// Player movement is unlocked once the movement dialog is dismissed.
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed();
		Invoke("spawnEnemiesForTutorial", 2f);
	}
	
	public void spawnEnemiesForTutorial()
	{
		spawnManager.spawnTutorialSharks(2, false);
	}
	
	void SharkKilled()
	{
		killCounter++;
		// Kill 1 does nothing; kill 2 leads to the instruction dialog, kill 3 to the kill-shot
		// dialog and kill 4 to completion.
		switch(killCounter)
		{
		case 2:
			Invoke("showInsctructionDialog", 3f);
			break;
		case 3:
			Invoke("showKillShotDialog", 3f);
			break;
		case TOTAL_ENEMIES:
			Invoke("showTutorialCompleteDialog", 2f);
			break;
		}
	}
	
	void showKillShotDialog()
	{
		hud.OnPausePressed();
		killMoreDialog.SetActive(true);
	}
	
	void OnKillShotContinuePressed()
	{
		hud.OnResumePressed();
		killMoreDialog.SetActive(false);
		spawnManager.spawnTutorialSharks(1, true);
	}
	
	public void showInsctructionDialog()
	{
		instructionDialogue.SetActive(true);
		instructionArrow.SetActive(true);
		// setUseEstimatedTime keeps the arrow moving while the game is paused.
		LeanTween.moveX(instructionArrow, -100f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
		hud.OnPausePressed();
	}
	
	public void OnRojerThat()
	{
		hud.OnResumePressed();
		instructionArrow.SetActive(false);
		instructionDialogue.SetActive(false);
		spawnManager.spawnTutorialSharks(1, false);
	}
	
	public void showTutorialCompleteDialog()
	{
		bg.SetActive(true);
		// The shown flag is saved as soon as the completion dialog opens, before the player
		// confirms it.
		PreferenceManager.setGameTutorialShown();
		hud.OnPausePressed();
		tutorialCompleteDialog.SetActive(true);
	}
	
	public void onTutorialContinuePressed()
	{
		bg.SetActive(false);
		hud.OnResumePressed();
		tutorialCompleteDialog.SetActive(false);
		// Level completion is triggered 2 s after the final dialog is closed.
		Invoke("lvlComplete", 2f);
		gameObject.SetActive(false);
		PreferenceManager.setGameTutorialShown();
		enableAllBtns();
	}
	
	public void lvlComplete()
	{
		spawnManager.tutorialLevelComplete();
	}
	
	/// <summary>
	/// Only these three power-up buttons are locked during the tutorial; airstrike and mines keep
	/// their colliders.
	/// </summary>
	private void disableAllBtns()
	{
		enableCollider(btnInVul, false);
		enableCollider(btnHealthUp, false);
		enableCollider(btnPowerUp, false);
	}
	
	public void enableAllBtns()
	{
		enableCollider(btnInVul, true);
		enableCollider(btnHealthUp, true);
		enableCollider(btnPowerUp, true);
	}
	
	private void enableCollider(GameObject btn, bool isEnabled)
	{
		btn.collider.enabled = isEnabled;
	}
}
