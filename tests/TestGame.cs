using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game in this process as the example host does (its scene, its commands), each
/// launch starting from clean statics, like a new start of the app.
/// </summary>
static class TestGame
{
    static string prefsFile;
    static AdConfigServer server;

    /// <summary>What Debug and the stand-ins printed since the last launch.</summary>
    public static StringWriter Log = new StringWriter();

    /// <summary>A new install: an empty PlayerPrefs file, the game not yet launched.</summary>
    public static void NewInstall()
    {
        prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Reset();
    }

    /// <summary>Starts the ad config server stand-in and points the game's proxy setting at it.</summary>
    public static void Serve(string country = "US", string configDir = null)
    {
        if (server != null) server.Stop();
        server = new AdConfigServer(0, country, configDir ?? Path.Combine(AppContext.BaseDirectory, "configs"));
        server.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
    }

    /// <summary>A config folder holding one file for app 63, for the error paths.</summary>
    public static string ConfigDir(string config63)
    {
        string dir = Path.Combine(Path.GetTempPath(), "configs-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "63.json"), config63);
        return dir;
    }

    /// <summary>Launches the app on the current install: the scene of the example host, then one frame.</summary>
    public static void Launch(bool online = false)
    {
        Reset();
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Program.BuildScene();
        Host.Frame();
    }

    static void Reset()
    {
        ResetStatics();
        PlayerPrefs.FilePath = prefsFile;
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    /// <summary>Each static field of the game and the stand-ins, as the process started with it.</summary>
    static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var fields = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Assembly assembly in new[] { typeof(AdMgr).Assembly, typeof(GameObject).Assembly })
        {
            List<Type> types = assembly.GetTypes().Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters).ToList();
            foreach (Type t in assembly.GetTypes())
                for (Type b = t.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && !b.ContainsGenericParameters && !types.Contains(b)) types.Add(b);
            foreach (Type t in types)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) fields.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
            }
        }
        return fields;
    }

    /// <summary>
    /// Back to the start: plain values as they were; an object made by its initializer is made anew
    /// (an empty list, a new Purchaser), a filled table such as ServerConfig's name map is kept.
    /// </summary>
    static void ResetStatics()
    {
        foreach (var pair in initial)
        {
            object value = pair.Value;
            if (value != null && !(value is string) && !value.GetType().IsValueType && !(value is Delegate)
                && !(value is System.Collections.ICollection c && c.Count > 0))
                value = Activator.CreateInstance(value.GetType(), true);
            pair.Key.SetValue(null, value);
        }
    }

    public static void Run(float seconds) { Host.Run(seconds); }

    /// <summary>A command of the example host: wait, call, click or show.</summary>
    public static void Do(string command) { Program.Execute(command); }

    public static bool Active(string path) { return GameObject.Find(path) != null; }

    public static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    /// <summary>Install time set back by that many seconds.</summary>
    public static void Installed(long secondsAgo)
    {
        PlayerPrefs.SetString("HW_InstallTime", (AdMgr.GetSecondsByCurrentTime() - secondsAgo).ToString());
    }

    public static int Count(string text)
    {
        string log = Log.ToString();
        int count = 0;
        for (int i = log.IndexOf(text); i >= 0; i = log.IndexOf(text, i + 1)) count++;
        return count;
    }

    public static void NoErrors() { Assert.Empty(Host.Errors); }
}
