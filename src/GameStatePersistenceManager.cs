/*
 * Grabs the shared energy manager once, when the type is first used, and spends one level's energy
 * when the level-start callback runs.
 */
using UnityEngine;

public class GameStatePersistenceManager
{
    private static GameEnergyManager GameEnergyManagerInstance;

    static GameStatePersistenceManager()
    {
        GameEnergyManagerInstance = GameEnergyManager.GetInstance();
    }

    private static void LevelStartCallbackFunction()
    {
        GameEnergyManagerInstance.ConsumeLevelEquivalentEnergy();
    }
}
