using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the program, as a player runs it: the host boots on a prefs file and takes the
/// typed commands. Each start begins with the game's statics as a new process has them.
/// </summary>
public class Play
{
    static readonly Dictionary<FieldInfo, object> first = new Dictionary<FieldInfo, object>();
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    public readonly string prefs;

    [ModuleInitializer]
    internal static void Remember()
    {
        foreach (var type in typeof(Database).Assembly.GetTypes().Where(t => t.Namespace == null || t.Namespace.StartsWith("GoogleMobileAds")))
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) first[f] = f.GetValue(null);
    }

    public Play(string prefs = null)
    {
        foreach (var kv in first) kv.Key.SetValue(null, kv.Value);
        this.prefs = prefs ?? Path.GetTempFileName();
        if (prefs == null) File.Delete(this.prefs);
        Console.SetError(errors);
        Phone.Boot(this.prefs, output);
    }

    /// <summary>Runs the commands and returns what they printed; a game error fails the test.</summary>
    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var c in commands) Phone.Run(c);
        Assert.DoesNotContain("Exception", errors.ToString());
        return output.ToString();
    }

    public string Show() { return Do("show"); }

    /// <summary>Through the Splash on a first start, into the Mining scene, tutorial skipped.</summary>
    public static Play Mining(bool tutorial = false)
    {
        var play = new Play();
        if (!tutorial) Database.SetLong("TutorialState", 15);
        play.Do("wait 1.2");
        Assert.Equal("Mining", Engine.scene);
        return play;
    }

    /// <summary>A second start on the same saved game.</summary>
    public Play Restart() { return new Play(prefs); }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}

public static class Steps
{
    /// <summary>The workshop's children in order, "(Clone)" left out.</summary>
    public static string Workshop()
    {
        var factory = Play.Find<Factory>().transform;
        var names = new List<string>();
        for (int i = 0; i < factory.childCount; i++) names.Add(factory.GetChild(i).name.Replace("(Clone)", ""));
        return string.Join(" ", names);
    }

    /// <summary>A second start on a new day: the daily reward, and any offline earning, are claimed
    /// on the way to the mine.</summary>
    public static Play Return(this Play play)
    {
        var next = play.Restart();
        next.Do("wait 1.2", "tap Claim", "wait 1.2");
        if (Engine.scene == "OfflineEarning") next.Do("tap Claim", "wait 1.2");
        Assert.Equal("Mining", Engine.scene);
        return next;
    }

    /// <summary>Mining with one robot of the level made (so the best level is at least that) and
    /// working in the mine; no gift comes in the way.</summary>
    public static Play Working(int level)
    {
        var play = Play.Mining();
        Play.Find<Factory>().gift_time = 600;
        play.BuySlot();
        Play.Find<QuickAdd>().robot_number = level;
        play.Do("tap QuickAdd/Add", "drag MainCanvas/Factory/0 Mine", "wait 0.1");
        return play;
    }

    public static void BuySlot(this Play play)
    {
        play.Do("tap " + Play.Find<Tools>().name, "wait 0.6", "tap Factory(Clone)/Buy", "wait 0.6");
    }
}
