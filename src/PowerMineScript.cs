/*
 * Plants rings of pooled mines around the player and tracks which ring slots hold a mine. mineInit
 * picks 1, 3 or 5 rings of 15 slots from the stored mines level, and Start sizes the pool to
 * match. deployMines fills only empty slots, and the OnMineRecycled event, subscribed while
 * enabled, frees a slot by row and column.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerMineScript : MonoBehaviour
{
	public MineItemScript minePrefab;
	public GameObject player;

	private int minePowerLevel;
	private int rows;				// Mines status
	private bool[,] minesStatus;		
    private float mineRadius = 10f;
	const int TOTAL_MINES = 15;		// Mines per circle
	const float MINE_DEFAULT_RADIUS = 10f;
	const float MINE_POS_STEP = 3f;
	const float BASE_MINE_DAMAGE = 12f;
	const float MINE_DAMAGE_STEP = 6f;
	private float angleStep;
    private float mineX;
    private float mineZ;
    
    private List<MineItemScript> plantedMinesList;

	void OnEnable()
	{
		MineItemScript.OnMineRecycled += onMineDestroyed;
	}
	
	void OnDisable()
	{
		MineItemScript.OnMineRecycled -= onMineDestroyed;
	}

	void Start ()
	{
		mineInit();
		ObjectPool.CreatePool<MineItemScript>(minePrefab, rows * TOTAL_MINES);
	}

	public void deployMines()
	{
        float angle = 0;
        Vector3 playerPos = player.transform.position;
        float rad = 0f;

		mineRadius = MINE_DEFAULT_RADIUS;
		float mineDamage = BASE_MINE_DAMAGE;
		// Ring i is 3 units farther out and does 6 more base damage than the ring before it. With
		// 3 rings the radii are 10, 13 and 16 and the damage 12, 18 and 24, each plus the mines
		// level.
		for (int i = 0; i < rows; i++) {
			for (int j = 0; j < TOTAL_MINES; j++) {
				if (!minesStatus[i,j]) {
					// Update mine status as planted
					minesStatus[i,j] = true;

					rad = angle * Mathf.Deg2Rad;

					mineX = playerPos.x + (mineRadius * Mathf.Cos(rad));
					mineZ = playerPos.z + (mineRadius * Mathf.Sin(rad));
					Vector3 pos = new Vector3(mineX, playerPos.y, mineZ);
					
					// plant
					MineItemScript mineItem = ObjectPool.Spawn<MineItemScript>(this.minePrefab);
					mineItem.onSpawn(i, j, (mineDamage + minePowerLevel), pos);
                    // Add to our planted mines list
                    plantedMinesList.Add(mineItem);
				}
				// Advances even past occupied slots, so each slot keeps its angle. A ring ends at
				// 360, and the half step below starts the next ring at 372, 12 degrees out of
				// line.
				angle = angle + angleStep;
			}

			// Increment damage
			mineDamage += MINE_DAMAGE_STEP;

			// Increment position
			angle = angle + (angleStep / 2);
			mineRadius += MINE_POS_STEP;
		}
	}


	public void resetPower()
	{
		for (int i = 0; i < plantedMinesList.Count; i++) {
			if(plantedMinesList[i].gameObject != null && plantedMinesList[i].gameObject.activeSelf)
			{
                Debug.Log("simple recycle");
				plantedMinesList[i].onSimpleRecycle();
			}
		}
		mineInit();
	}



	// Private methods

	/// <summary>
	/// Mines initiation.
	/// </summary>
	private void mineInit()
	{
        // Creates a new list and an all-false status array, so the next deployMines refills every
        // slot. The level is reread, so the ring count can change.
        plantedMinesList = new List<MineItemScript>();
        minePowerLevel = PreferenceManager.getMinesLevel();
		if (minePowerLevel >= Constants.LV_AIRSTRIKE_3) {
			rows = 5;
		}
		else if (minePowerLevel >= Constants.LV_AIRSTRIKE_2)
		{
			rows = 3;
		}
		else
		{
			rows = 1;
		}

		minesStatus = new bool[rows, TOTAL_MINES];
		angleStep = 360 / TOTAL_MINES;
	}

	/// <summary>
	/// Raises the mine destroyed event.
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	private void onMineDestroyed(int row, int col)
	{
		// Clears the slot so the next deployMines replants it.
		minesStatus[row, col] = false;
	}
}
