using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of every test class: each test starts with a fresh data folder, an empty engine and the
/// game's static state reset.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		EngineHost.Reset();
		EngineHost.SceneBuilder = Scenes.Build;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Methods.resumeGame();
		Constants.reset();
	}
}
