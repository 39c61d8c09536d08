using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host example's scene and commands, one fresh scene (and save folder) a test.</summary>
public static class Host
{
    private static readonly string saves = Path.Combine(Path.GetTempPath(), "cat-tests");

    static Host()
    {
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
    }

    public static string NewSave()
    {
        string save = Path.Combine(saves, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(save);
        return save;
    }

    /// <summary>Builds the scene on that save folder and presses start; the home is up 4 s later.</summary>
    public static void Start(string save = null)
    {
        Application.persistentDataPath = save ?? NewSave();
        Scene.Build();
        Program.Command("call Main Camera/start startGame startGames");
        Program.Wait(4);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Command(c);
    }

    /// <summary>A path shortened as Main/…, Tanqiu/… or bg_map… written out from its scene root.</summary>
    private static string Expand(string path)
    {
        foreach (var (a, b) in new[] { ("Main/", "Main Camera/Main_t/Main/"), ("Tanqiu/", "Main Camera/Tanqiu_t/Tanqiu/"), ("bg_map", "Main Camera/Main_t/bg_map") })
            if (path.StartsWith(a)) return b + path.Substring(a.Length);
        return path;
    }

    public static GameObject Find(string path) { return Program.Find(Expand(path)); }

    /// <summary>"call" with the path shortened.</summary>
    public static void Call(string line) { Program.Command("call " + Expand(line)); }

    /// <summary>Holds a trip button (Main/Canvas/NAME) for one step.</summary>
    public static void Press(string button)
    {
        Call("Main/Canvas/" + button + " deepButton OnPointerDown");
        Program.Wait(0.02f);
        Call("Main/Canvas/" + button + " deepButton OnPointerUp");
    }

    /// <summary>Makes the yellow-cat roll certain: chance (0 or 100) for rows 1..5 of the consume table.</summary>
    public static void Yellow(int chance)
    {
        for (int i = 1; i <= 5; i++) GM.jsonConfig.consume[i.ToString()]["huangmao"] = chance;
    }

    public static int Food { get { return int.Parse(Text("Main/Canvas/ziyuan")); } }

    public static void SetFood(int food)
    {
        MaoMoudle m = Get<MaoMoudle>("Main/jumao");
        m.addFood(food - m.food);
    }

    public static string Shot { get { return SoundManager.Instance.m_ASEffect.lastOneShot.name; } }

    public static shooterSystem Shooter { get { return Get<shooterSystem>("Tanqiu/mao"); } }

    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    public static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

    public static Main_Jumao Jumao { get { return Get<Main_Jumao>("Main/jumao"); } }

    public static GameMain GM { get { return Get<GameMain>("bg_map"); } }

    /// <summary>What the commands printed (the ad stand-in's lines, exceptions).</summary>
    public static string Printed(Action run)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { run(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
