// The start: builds the scenes, loads Home and runs the commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int seed = 0;
        int width = 1080;
        int height = 1920;
        string prefs = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
        for (int i = 0; i < args.Length; i++)
        {
            // value is null when the flag comes last. Only the --no-ads case checks for that, so a
            // trailing --no-ads falls through to the usage message.
            string value = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--seed":
                    seed = int.Parse(value, CultureInfo.InvariantCulture);
                    i++;
                    break;
                case "--screen":
                    // Case is ignored, so "720X1280" gives a width of 720 and a height of 1280.
                    string[] size = value.ToLowerInvariant().Split('x');
                    width = int.Parse(size[0], CultureInfo.InvariantCulture);
                    height = int.Parse(size[1], CultureInfo.InvariantCulture);
                    i++;
                    break;
                case "--prefs":
                    prefs = Path.GetFullPath(value);
                    i++;
                    break;
                // The ad stand-ins' "no ad to show" settings: AdMob, Chartboost or both have no fill.
                case "--no-ads" when value == "admob" || value == "chartboost" || value == "all":
                    // Each side is set unless the other is named: "admob" sets only UM_AdManager's
                    // flag and "all" sets both, while |= keeps the flags from earlier --no-ads
                    // arguments.
                    UM_AdManager.NoAdToShow |= value != "chartboost";
                    ChartboostSDK.Chartboost.NoAdToShow |= value != "admob";
                    i++;
                    break;
                default:
                    // Any unknown flag, or --no-ads with another value, ends the run here with
                    // exit code 2.
                    Console.Error.WriteLine("usage: dotnet run --project example [--seed N] [--screen WxH] [--prefs FILE] [--no-ads admob|chartboost|all] < commands");
                    return 2;
            }
        }

        // The prefs path and the scene table are set before Home is loaded, and one Step runs
        // before the first command is read.
        Host.PrefsPath = prefs;
        Screen.SetResolution(width, height, true);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Host.LoadScene("Home");
        Host.Step();

        Driver driver = new Driver();
        string line;
        // Reading stops at the end of input, once the host has a quit request, or when the driver
        // returns false; blank lines and lines starting with # are skipped without being echoed.
        while (!Host.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Host.Out.WriteLine("> " + line);
            if (!driver.Command(line))
            {
                break;
            }
        }
        Host.Out.Flush();
        return 0;
    }
}
