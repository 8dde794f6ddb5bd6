/*
 * Drives level flow for the player by reacting to static events from EnemySpawnManager and
 * LevelCompleteFailScript while the component is enabled. When a level completes it stores the
 * next level number, disables player control and shows the level-complete HUD. Pressing continue
 * restarts the player and gives control back. startMovement picks the first start position and
 * spawn manager, then advances a wrapping counter.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour
{
    public PlayerScript player;
    public HudScript hud;
    public Transform[] levelStartingPositions;
    public EnemySpawnManager[] levelSpawnManagers;
    Transform currentStartPos;
    EnemySpawnManager currentSpawnManager;
    /// <summary>
    /// Index shared by levelStartingPositions and levelSpawnManagers, wrapped back to 0 at
    /// levelSpawnManagers.Length.
    /// </summary>
    int moveCounter = 1;

    void OnEnable()
    {
        EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
        // Pairing these with the removals in OnDisable keeps the static events from calling a
        // disabled handler.
        LevelCompleteFailScript.OnContinuePressed += onContinuePressed;
    }

    void OnDisable()
    {
        EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
        LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
    }

    void Start()
    {
        
    }

    public void startMovement()
    {
        moveCounter = 0;
        // moveCounter was just set to 0, so 0 % 8 selects element 0 of both arrays, and each array
        // needs at least one entry.
        currentStartPos = levelStartingPositions[moveCounter % 8];
        currentSpawnManager = levelSpawnManagers[moveCounter % 8];
        player.directStart();
        incrementCounter();
    }

    void Update()
    {

    }

    public void OnLevelComplete()
    {
        player.hideGuns();
        hud.resetPowers();
        PreferenceManager.setLevelNumber(PreferenceManager.getLevelNumber() + 1);
        // Player input stays off until onContinuePressed re-enables it.
        player.controlScript.enabled = false;
        hud.lvlComplete();
    }

    void incrementCounter()
    {
        moveCounter++;
        // With 8 spawn managers, a counter of 7 becomes 8 and then wraps to 0.
        moveCounter = moveCounter >= levelSpawnManagers.Length ? 0 : moveCounter;
    }

    int getRandomStartingPosition()
    {
        // The integer Range excludes its upper bound, so the result runs from 0 to Length - 1.
        return Random.Range(0, levelSpawnManagers.Length);
    }

    public void onContinuePressed()
    {
        player.directStart();
        player.controlScript.enabled = true;
    }
}
