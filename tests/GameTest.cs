using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's scene, the saves and PlayerPrefs, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh data folder with the scene as the host builds it, loaded and run
/// for one frame. What the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "idle-game-tests", Guid.NewGuid().ToString("N"));
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    protected GameController game;

    protected GameTest()
    {
        Console.SetOut(Output);
        Application.persistentDataPath = folder;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        YumiAdsManager.Instance.CurrentVideoIsReady = true;
        Start();
    }

    /// <summary>Starts the game as a new process would: the saves read again, a new scene.</summary>
    protected void Start(Action<GameController> beforeLoad = null)
    {
        Engine.Clear();
        UnityEngine.Random.InitState(1);
        SaveLoad.savedGame = new GameState();
        SaveLoadCollection.savedGame = new GameStateCollection();
        game = Scene.Build();
        beforeLoad?.Invoke(game);
        Engine.Load();
        Engine.Step();
    }

    protected string DataFile(string name)
    {
        return Path.Combine(folder, name);
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++)
        {
            Engine.Step();
        }
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject Named(string name)
    {
        return Engine.Find(name);
    }

    protected static string TextOf(string name)
    {
        return Named(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected PinataController Pinata(int index)
    {
        return game.pinata.pinatas[index].GetComponent<PinataController>();
    }

    /// <summary>Taps a pinata that has one hit left, so that it breaks.</summary>
    protected void BreakPinata(PinataController pinata)
    {
        pinata.Amount = 1;
        Assert.True(Program.Tap(pinata.name));
        Engine.Step();
    }

    public void Dispose()
    {
        Engine.Clear();
        Console.SetOut(console);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }
}
