using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game at Title0 with a fresh engine and fresh PlayerPrefs.</summary>
public abstract class GameTest : IDisposable
{
    readonly string previous = Directory.GetCurrentDirectory();
    readonly string folder = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest()
    {
        Directory.SetCurrentDirectory(folder);
        Commands.Start();
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(previous);
        Directory.Delete(folder, true);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    /// <summary>Taps through the title to the menu.</summary>
    protected static void ToMenu() => Run("wait 0.6", "tap", "wait 0");

    /// <summary>Chooses that arcade stage twice from the menu, then taps once to start the clock.</summary>
    protected static void Arcade(int stage)
    {
        ToMenu();
        Run("click MenuController.SelectMapNum" + stage, "click MenuController.SelectMapNum" + stage, "wait 0.6", "tap");
    }

    /// <summary>Starts Timeless or Challenge from the menu, then taps once to start the clock.</summary>
    protected static void Mode(string button)
    {
        ToMenu();
        Run("click ChangeSceneButton.Mode_" + button + "_Button", "wait 0.6", "tap");
    }

    protected static void Hit(int times = 1)
    {
        for (int i = 0; i < times; i++) Run("tap", "touch box");
    }

    protected static T Find<T>() where T : Component => Engine.FindAll<T>().Find(c => true);

    protected static GameObject Named(string name) => GameObject.Find(name);

    protected static string Text(string name) => Named(name).GetComponent<Text>().text;

    protected static string Sprite(string name) => Named(name).GetComponent<Image>().sprite?.name;

    protected static Move Character => Find<Move>();

    protected static StageMove Box => Find<StageLoop>().stage1;

    /// <summary>A private field of the game's, read or set as a test's setup needs.</summary>
    protected static FieldInfo Field(object target, string name)
        => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
