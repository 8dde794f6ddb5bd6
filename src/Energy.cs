/*
 * Holds a single shared energy value and tick timestamp, and copies both to and from PlayerPrefs
 * through Load and Save.
 */
using System;

using UnityEngine;

public class Energy {

	private static Energy INSTANCE;

	public int CurrentEnergy { get; set; }
	public long LastTimeStampTicks { get; set;}

	private Energy () {
	}

	public static Energy GetInstance()
	{
		if(INSTANCE == null)
		{
			INSTANCE = new Energy ();
		}

		return INSTANCE;

	}

	public static void Load()
	{
		if (PlayerPrefs.HasKey ("Energy_CurrentEnergy")) {
			GetInstance().CurrentEnergy = PlayerPrefs.GetInt("Energy_CurrentEnergy");
			// Ticks are stored as a string since PlayerPrefs has no long setter.
			GetInstance().LastTimeStampTicks = long.Parse(PlayerPrefs.GetString("Energy_LastTimeStampTicks"));
		}
		else
		{
			// On first run, write 100 energy and the current time, then recurse once, now finding
			// the key.
			PlayerPrefs.SetInt("Energy_CurrentEnergy", 100);
			PlayerPrefs.SetString("Energy_LastTimeStampTicks", DateTime.Now.Ticks.ToString());
			Load();
		}
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("Energy_CurrentEnergy", GetInstance().CurrentEnergy);
		PlayerPrefs.SetString("Energy_LastTimeStampTicks", GetInstance().LastTimeStampTicks.ToString());
	}



}
