using UnityEngine;

/// <summary>
/// Builds the game's four scenes by name, as the engine would load them (EngineHost.SceneBuilder).
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "Splash":
                MenuScenes.Splash();
                break;
            case "Menus":
                MenuScenes.Menus();
                break;
            case "LoadingScene":
                MenuScenes.Loading();
                break;
            case "New_Swamp":
                SwampScene.Build();
                break;
            default:
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not one of the game's scenes");
                break;
        }
    }
}
