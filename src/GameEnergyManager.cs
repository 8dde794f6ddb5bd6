/*
 * Keeps one shared instance that adjusts the persisted Energy record. Each change loads Energy,
 * edits it and saves at once: a level start costs 10, an increment adds 2, and timestamps use
 * local time ticks.
 */
using System;

public class GameEnergyManager
{

    private static GameEnergyManager INSTANCE;

    private GameEnergyManager() { }

    public static int PER_LEVEL_ENERGY_CONSUMPTION = 10;
    public static int ENERGY_LEVEL_INCREMENT = 2;

    public static GameEnergyManager GetInstance()
    {
        if (INSTANCE == null)
        {
            INSTANCE = new GameEnergyManager();
        }

        return INSTANCE;
    }

    public void ConsumeLevelEquivalentEnergy()
    {
        Energy.Load();
        Energy.GetInstance().CurrentEnergy -= PER_LEVEL_ENERGY_CONSUMPTION;
        Energy.Save();
    }

    public void UpdateTimeStamp()
    {
        Energy.Load();
        Energy.GetInstance().LastTimeStampTicks = DateTime.Now.Ticks;
        Energy.Save();
    }

    public void EnergyIncrement()
    {
        Energy.Load();
        Energy.GetInstance().CurrentEnergy += ENERGY_LEVEL_INCREMENT;

        Energy.Save();
    }

    /// <summary>
    /// Reads the in-memory value without loading first.
    /// </summary>
    public int getCurrentEnergy()
    {
        return Energy.GetInstance().CurrentEnergy;
    }
}
