using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a reset engine, a fixed seed and the Home scene, as the start does.
public abstract class TestBase : IDisposable
{
    private readonly StringWriter _output = new StringWriter();
    protected readonly Driver Driver;

    protected TestBase()
    {
        Host.Out = _output;
        Host.PrefsPath = null;
        Host.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Host.LoadScene("Home");
        Host.Step();
        Driver = new Driver();
    }

    protected string Output
    {
        get { return _output.ToString(); }
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Driver.Command(command);
        }
    }

    protected string Show()
    {
        return Driver.Screen();
    }

    // A scene object by name, shown or hidden.
    protected static GameObject Find(string name)
    {
        return Host.SceneObjects.First(go => go.name == name);
    }

    // A component of an active object, as the scripts find it.
    protected static T Get<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    protected static PlayerBehaviour Player
    {
        get { return Get<PlayerBehaviour>("Player(Clone)"); }
    }

    // A new start of the game on the same saved data.
    protected static void Restart()
    {
        Host.Reset();
        Scenes.Register();
        Host.LoadScene("Home");
        Host.Step();
    }

    protected static string TempPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N") + ".json");
    }

    // Home, Space, MainMenu, new game; the tutorial skipped unless asked for. Level is a setup shortcut.
    protected Game Play(int level = 1, bool tutorial = false)
    {
        if (!tutorial)
        {
            PlayerPrefs.SetInt("SkipInstructions", 1);
        }
        Get<InstantiateTag>("InstantiateTag").startingLevel = level;
        Do("key Space", "wait 0.5", "click NewGameButton", "wait 0.5");
        return Get<Game>("GameController");
    }

    // From the corner: right, up, then left back to the border, closing a block in the corner.
    protected void DrawBlock()
    {
        Do("key RightArrow", "wait 0.3", "key UpArrow", "wait 0.3", "key LeftArrow", "wait 1");
    }

    public void Dispose()
    {
        Host.Out = Console.Out;
    }
}
