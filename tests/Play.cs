using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the example does: its scenes, its commands, the printed screen.</summary>
static class Play
{
    public const string StudyUrl = "http://127.0.0.1:9/study";
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "ar-walker-tests");
    static StringWriter screen;

    public static string Screen => screen.ToString();
    public static string Log => Get<LoggingBehaviour>("Logger").loggingJSON;
    public static HeadPositionManager Head => Get<HeadPositionManager>("HeadPositionTracker");

    public static void Start(string url = StudyUrl)
    {
        Console.SetOut(screen = new StringWriter());
        Application.persistentDataPath = DataPath;
        Session.Start(url, "T-07");
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Session.Run(c);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    /// <summary>From the menu through Cardboard and the calibration on the given floor, until the
    /// moves are tracked.</summary>
    public static void ToTraining(float floor = -1.6f)
    {
        Start();
        Do("tap Startbutton", "wait 12.3", "floor " + floor, "wait 6.8");
    }

    /// <summary>Looks at a button for the trigger time, then straight ahead again.</summary>
    public static void Gaze(string button, float seconds = 2.1f)
    {
        Vector3 to = GameObject.Find(button).transform.position - Camera.main.transform.position;
        Vector3 at = Camera.main.transform.position;
        Do(FormattableString.Invariant($"head {at.x} {at.y} {at.z} 0 {Math.Atan2(to.x, to.z) * 180 / Math.PI} 0"), "wait " + seconds,
            FormattableString.Invariant($"head {at.x} {at.y} {at.z} 0 0 0"));
    }

    /// <summary>Starts a set whose first wave is the one the random seed draws.</summary>
    public static void StartSet(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Gaze("startButton");
    }

    public static Transform[] Obstacles()
    {
        Transform parent = GameObject.FindGameObjectWithTag("Obstacles").transform;
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    }
}
