using System;
using System.IO;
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

    public void Dispose()
    {
        Host.Out = Console.Out;
    }
}
