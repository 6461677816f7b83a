using System.Globalization;
using System.Linq;
using GlobalStats;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene 0 afresh and drives it with the example's typed commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        GlobalObserver.ActualPowerMicroWave = PowerValuer.w200;
        Engine.Reset();
        Scenes.Register();
        Engine.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    protected static void ToGame(int choice = 0) => Run("click Play", "wait 0.3", "click Choice" + choice, "wait 0.1");

    protected static void PlaceItem(int n) => Run("click Items", "wait 0.3", "click ItemButton(Clone) " + n, "wait 0.3");

    protected static bool Printed(string line) => Engine.Log.Contains(line);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static GameObject[] Children(string name)
    {
        var parent = Get<Transform>(name);
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToArray();
    }
}
