/*
 * Tracks a regenerating energy value from 0 to 100 and stores it through PreferenceManager. A
 * PlayerPrefs timestamp lets it credit energy earned while the app was closed or paused. On
 * resume, and in Awake, the seconds since the saved time become energy and the timestamp is
 * refreshed. Update then keeps adding energy in real time up to the cap. Pausing and quitting
 * write both the time and the energy, so the next resume counts from that point.
 */
using UnityEngine;
using System;

public class EnergyHandler : MonoBehaviour
{
    public static EnergyHandler Instance { get; private set; }
    public const float MAX_ENERGY = 100f;    // - now all these will be percentages
    public const float ENERGY_PER_LEVEL = 10f;
    public const float TIME_PER_ONE_ENERGY = 30f;

    private DateTime currentDate;
    private DateTime oldDate;
    private float prevSecElapsed;
    private float dtEstimated;
    private float previousRealTime;
    private float currentEnergy;

    //~1 hr in seconds
    private float MAX_SEC_TO_REFILL_ENERGY = 3000;

    public EnergyHandler () {
    }

    void Awake () {
        Instance = this;
        // Awake runs the resume path directly, so energy is restored on startup and not only after
        // a pause.
        OnApplicationPause (false);
    }

    public static EnergyHandler GetInstance () {
        if (Instance == null) {
            Instance = new EnergyHandler ();
        }

        return Instance;
    }

    void OnApplicationQuit () {
        saveTime ();
        saveEnergy ();
    }

    void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            saveTime ();
            saveEnergy ();
        } else {
            readStartingTime ();
            setStartingEnergy ();
            // The timestamp is rewritten right after crediting, so the same gap is not credited
            // twice.
            saveTime ();
            previousRealTime = Time.realtimeSinceStartup;
        }
    }

    void Update () {
        // realtimeSinceStartup is used rather than deltaTime, so the time scale does not slow the
        // refill.
        dtEstimated = Time.realtimeSinceStartup - previousRealTime;
        previousRealTime = Time.realtimeSinceStartup;

        // 100 energy per 3000 seconds, so each second adds about 0.033 and 30 seconds add 1.
        currentEnergy += ((dtEstimated)/(MAX_SEC_TO_REFILL_ENERGY)) * MAX_ENERGY;
        currentEnergy = currentEnergy >= MAX_ENERGY ? MAX_ENERGY : currentEnergy;
    }

    // when if oning should be called
    void setStartingEnergy () {
        float offsetEnergy = 0;
        // Example: 1500 seconds away adds 50, and 3000 seconds or more adds the full 100. The sum
        // with the stored energy is then capped at 100.
        if (prevSecElapsed >= MAX_SEC_TO_REFILL_ENERGY) {
            offsetEnergy = MAX_ENERGY;
        } else {
            offsetEnergy = (prevSecElapsed / MAX_SEC_TO_REFILL_ENERGY) * MAX_ENERGY;
        }


        float energy = PreferenceManager.getEnergy () + offsetEnergy;
        energy = energy >= MAX_ENERGY ? MAX_ENERGY : energy;
        PreferenceManager.setEnergy (energy);
        currentEnergy = energy;
    }

    public void fillFullEnergy () {
        currentEnergy = MAX_ENERGY;
        PreferenceManager.setEnergy (currentEnergy);
    }

    public void saveEnergy () {
        PreferenceManager.setEnergy (currentEnergy);
    }

    public void consumeEnergyForLevel () {
        // Subtracts 10 with no floor; isEnergyAvailable reports whether at least 10 remain.
        currentEnergy-=ENERGY_PER_LEVEL;
        PreferenceManager.setEnergy (currentEnergy);
    }

    public bool isEnergyAvailable()
    {
        return(currentEnergy >= ENERGY_PER_LEVEL);
    }

    public float getEnergyInPercent () {
        // Returns a 0 to 1 fraction, which TopBarScript uses as the energy bar's x scale.
        return currentEnergy/MAX_ENERGY;
    }

    void readStartingTime () {
        currentDate = DateTime.Now;
        // A missing key defaults to the current time, so a first run credits about zero seconds.
        // The time is stored as the DateTime binary value written as a string.
        long savedTimeBinary = Convert.ToInt64 (PlayerPrefs.GetString ("sysString", DateTime.Now.ToBinary ().ToString ()));
        DateTime oldDate = DateTime.FromBinary (savedTimeBinary);
        TimeSpan difference = currentDate.Subtract (oldDate);
        prevSecElapsed = (float)difference.TotalSeconds;						
    }

    void saveTime () {
        PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
    }
}
