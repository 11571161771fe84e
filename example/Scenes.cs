// The host's table of scenes, as Unity's build settings list them: each name with the builder that makes it.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("Home", HomeScenes.BuildHome);
        Host.AddScene("MainMenu", HomeScenes.BuildMainMenu);
        Host.AddScene("Settings", HomeScenes.BuildSettings);
        Host.AddScene("MoreGames", HomeScenes.BuildMoreGames);
        Host.AddScene("MoreInfo", HomeScenes.BuildMoreInfo);
        Host.AddScene("Instructions", GameScenes.BuildInstructions);
        Host.AddScene("InGame", GameScenes.BuildInGame);
    }
}
