using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the example's scenes as a new run of the game finds them, and plays them with its commands.
public abstract class Play
{
    protected readonly StringWriter ads = new StringWriter();

    protected void Open(int scene, int seed = 7)
    {
        Console.SetOut(ads);
        Time.timeScale = 1;
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        UnityEngine.Random.InitState(seed);
        PlayerPrefs.DeleteAll();
        typeof(Appodeal).GetField("client", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Game.Open(scene);
    }

    // The city past its start overlay, with the enemies and medics moved far off so that only what a test places acts.
    protected void City()
    {
        Open(1);
        Run("button StartMenu StartGame");
        for (int i = 0; i < 10; i++) Respawn.Enemies[i].transform.position = new Vector3(6000 + 300 * i, 0, 0);
        foreach (Medic m in Respawn.medicL) m.transform.position = new Vector3(-6000, 0, 0);
    }

    protected static string Run(params string[] commands)
    {
        string status = null;
        foreach (string command in commands) status = Game.Run(command);
        return status;
    }

    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++, Engine.Step(1 / 60f))
            if (condition()) return true;
        return condition();
    }

    protected static Control Player => Control.Instance;
    protected static EnemyRespawn Respawn => One<EnemyRespawn>();
    protected static T One<T>() => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    protected static Fire[] Shots() => UnityEngine.Object.FindObjectsOfType<Fire>().Where(f => f.gameObject.name != "Fite").ToArray();

    // Puts an enemy (or the turret) ahead of the player.
    protected static HilPoint Place(HilPoint target, float distance)
    {
        target.transform.position = Player.transform.position + Player.transform.forward * distance;
        return target;
    }

    protected static void Kill(HilPoint target)
    {
        for (int i = 0; i < 5 && !target.DeadB; i++)
        {
            Place(target, 150);
            Run("button Player FireF", "wait 0.4");
        }
        Assert.True(target.DeadB);
    }

    protected static void Near(float expected, float actual, float tolerance = 0.01f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);
}
