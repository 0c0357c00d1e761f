using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine stand-in, empty PlayerPrefs and a new GUI, with the
/// example's scenes, the given scene loaded and its first frame run.</summary>
public abstract class GameTest : System.IDisposable
{
    /// <summary>What the game printed; an "Error:" line is a script's exception.</summary>
    protected readonly System.IO.StringWriter log = new System.IO.StringWriter();

    protected GameTest(int scene = 0)
    {
        System.Console.SetOut(log);
        Engine.Reset();
        typeof(GUIController).GetField("menuCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Scenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    public void Dispose() { Assert.DoesNotContain("Error:", log.ToString()); }

    protected static GUIController Gui { get { return GUIController.instance; } }
    protected static GameManager Manager { get { return GameManager.instance; } }
    protected static BoatControl Boat { get { return BoatManager.instance.currentBoat; } }
    protected static void Frames(int count) { Host.Frames(count); }
    protected static void Run(params string[] commands) { foreach (string command in commands) Host.Run(command); }
    protected static GameObject Find(string name) { return Engine.Objects().Find(g => g.name == name); }
    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
}
