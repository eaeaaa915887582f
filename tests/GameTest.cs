using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh game through the example's scenes and typed commands, with
/// PlayerPrefs cleared, Random seeded and the game's log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    protected readonly string Folder = Directory.CreateTempSubdirectory("knife-").FullName;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        GameManager.time = 1;
        SelectMusical.startGame = false;
        Generator.Generate = false;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(Folder, true);
    }

    /// <summary>
    /// Starts the game and waits through the Loading scene; prefs set in before are what the
    /// Game scene finds.
    /// </summary>
    protected void StartGame(Action before = null)
    {
        Host.Setup(Folder);
        before?.Invoke();
        Do("wait 2.1");
    }

    /// <summary>
    /// Starts again as a new run of the program would: memory gone, the prefs file kept.
    /// </summary>
    protected void NewProcess(Action before = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        StartGame(before);
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command);
    }

    protected string Log => log.ToString();

    protected static GameObject Find(string path) => Host.Find(path);

    protected static string Text(string path) => Find(path).GetComponent<Text>().text;

    protected static string Sprite(string path) => Find(path).GetComponent<Image>().sprite.name;

    protected static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static Wallet Wallet => Wallet.Instance;

    protected static Vector3 PlayerPosition => GameObject.Find("Player").transform.position;

    // Keeps metal off the track, so a long run cannot end on it.
    protected static void OnlyDesks()
    {
        var generator = One<Generator>();
        generator.obstacles = new[] { generator.obstacles[0] };
        var objects = GameObject.Find("Objects").transform;
        for (int i = objects.childCount - 1; i >= 0; i--)
        {
            if (objects.GetChild(i).CompareTag("Metal")) UnityEngine.Object.DestroyImmediate(objects.GetChild(i).gameObject);
        }
    }
}
