using UnityEngine;

/*
 * Level manager constants
 */

// WAVE CONSTANTS . WAVE RELATED CONSTANTS
public class LMC {
	
	public const float TIME_INTERVAL_CONSTANT   = 0.01f; // 10 ms Fixed Update interval 
	/// <summary>
	/// At the 0.01 s interval, a 60 s level is 6000 intervals.
	/// </summary>
	public const float LEVEL_TOTAL_TIME         = 60f;   // Duration of level in seconds
	
	//Enemy Frequency. 
	public const int  ENEMY_INTERVAL_MIN        = 300;   //Minimum delay before spawing new enemy form given path.
	public const int  ENEMY_INTERVAL_MAX        = 550;   //Maximum delay. This creats random enemy delay in between min and max
	public const float LEVEL_COMPLETION_DELAY   = 0.5f;  // Delay before next level loads. Used to wait for a while after last kill
	
	
	
	/*
	 * 	LEVEL & ENEMY RELATED CONSTANTS 
	 * It defines the enemies in each level
	 */
	public const int BASE_ENEMY_UNITS_T1        = 26;    // Number of units that must eneter to unlock T2
	public const float BASE_HEALTH_ENEMY_T1     = 10f;  // Base life of soldier or TANK 
	public const int SQUAD_BASE_SIZE_T1         = 5;    // Base Size of squad in in this Level
	
	public const int BASE_ENEMY_UNITS_T2        = 5;    // Number of units that must eneter to unlock T2
	public const float BASE_HEALTH_ENEMY_T2     = 100f;  // Base life of soldier or TANK 
	public const int SQUAD_BASE_SIZE_T2         = 1;    // Base Size of squad in level2 and onwards
	public const int BASE_LEVEL_ENEMY_T2        = 5;    // This must be =level1
	
	public const int BASE_ENEMY_UNITS_T3        = 2;    // Number of units that must eneter to unlock T2
	public const float BASE_HEALTH_ENEMY_T3     = 80f;  // Base life of soldier or TANK
	public const int SQUAD_BASE_SIZE_T3         = 2;    // Base Size of squad in level2 and onwards
	public const int BASE_LEVEL_ENEMY_T3        = 10;    // This must be =level1ext  
	
	public const int BASE_ENEMY_UNITS_T4        = 1;    // Number of units that must eneter to unlock T2
	public const float BASE_HEALTH_ENEMY_T4     = 200f;  // Base life of soldier or TANK 	
	public const int SQUAD_BASE_SIZE_T4         = 2;    // Base Size of squad in level2 and onwards
	public const int BASE_LEVEL_ENEMY_T4        = 15;    // This must be =level1

	public const int ENEMY_UNIT_ROTATION        = 5;
	public const int ENEMY_COMPLETE_CYCLE       = 100;
	public const int ENEMY_SQUAD_CYCLE          = 20;
	public const float RANDOM_SPACE             = 1000f;
	public const float BASE_HEALTH_ENEMY_BOSS   = 400f;
	
	// Enemy types
	public const int SOLDIER                    = 1;    //spawns only from level 1
	public const int ROCKET                     = 4;    //spawns only from level 3
	public const int TANK                       = 2;    //spawns only from level 2
	public const int COPTER                     = 3;    //spawns only from level 3
	public const int SQUAD                      = -1;   //spawns from level 2
	public const int BOSS                       = 5;

    // Classic 1
    public const int E1_CLASSIC_MG = 0;
    // Classic 2
    public const int E2_CLASSIC_ROCKET = 1;
    // Plane MG
    public const int E3_PLANE_MG = 2;
    // Plane Rocket
    public const int E4_PLANE_ROCKET = 3;
    // Drone
    public const int E5_DRONE = 4;
    // Bomber-Mirage
    public const int E6_BOMBER = 5;
    // Copter
    public const int E7_COPTER = 6;
    // Cruiser
    public const int E8_CRUISER = 7;

	// Number of Sharks to be killed
	public const int S1_SHARK = 0;
	/// <summary>
	/// Zero-based as well: S1 is 0 and S4 is 3.
	/// </summary>
	public const int S2_SHARK = 1;
	public const int S3_SHARK = 2;
	public const int S4_SHARK = 3;

    // Variables shared across
    // This variable will be modified as the game runs
    public static int g_enemyUnitsRemaining;
}
