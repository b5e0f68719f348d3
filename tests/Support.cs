using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty save, in real time, as a release build; scenes come from the
/// example's builders.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = 0.02f;

    protected GameTest()
    {
        Scenes.Register();
        Time.timeScale = 1;
        Debug.isDebugBuild = false;
        PlayerPrefs.DeleteAll();
        PlayerData.instance.LoadData();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Frame);
    }

    protected static void Step(float seconds = Frame, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(seconds);
        }
    }

    /// <summary>
    /// The game scene at that level, after its first frame.
    /// </summary>
    protected static GameManager Level(GameRegime regime, int level)
    {
        PlayerData.GameRegime = regime;
        PlayerData.missionLevel = level;
        Load("game");
        Step();
        return GameManager.instance;
    }

    protected static Collider Player
    {
        get { return GameManager.instance.playerTransform.GetComponent<Collider>(); }
    }

    /// <summary>
    /// An object with a collider and that tag, to touch triggers with.
    /// </summary>
    protected static Collider Body(string name, string tag = "Untagged")
    {
        Collider collider = Scenes.Add<BoxCollider>(name);
        collider.tag = tag;
        return collider;
    }

    /// <summary>
    /// Adds the script to an inactive object, sets it up as the scene would, then activates it.
    /// </summary>
    protected static T Build<T>(string name, Action<T> setUp) where T : Component
    {
        GameObject obj = Scenes.Inactive(Scenes.Make(name));
        T component = obj.AddComponent<T>();
        setUp(component);
        obj.SetActive(true);
        return component;
    }

    protected static void Send(Component target, string message, object value = null)
    {
        target.gameObject.SendMessage(message, value);
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
