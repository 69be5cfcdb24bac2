// Starts a level afresh through the example's layouts and drives it with the example's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter output;

    // What the scripts and stand-ins printed since the start.
    public static string Said { get { return output.ToString(); } }

    public static void Start(string level, Action before = null)
    {
        MyDefine.stoped = MyDefine.isLoadSavedGame = MyDefine.isBackToWelcomScene = false;
        MyDefine.volumn = 1;
        MyDefine.loadGameID = MyDefine.panelID = MyDefine.levelID = 0;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        Player.quit = false;
        Console.SetOut(output = new StringWriter());
        before?.Invoke();
        Program.Start(level);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    public static T Get<T>(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, name + " is not in the scene");
        return go.GetComponent<T>();
    }

    public static bool Has(string name) { return GameObject.Find(name) != null; }

    public static Tank Tank { get { return Get<Tank>("Tank(Clone)"); } }

    public static SceneControl Control { get { return Get<SceneControl>("Tank(Clone)"); } }

    // Waits for the tank's cooldown and fires a shell.
    public static void Fire()
    {
        Run("click ButtonFire", "wait 2.1");
        Assert.True(Has("Bullet(Clone)"));
    }
}
