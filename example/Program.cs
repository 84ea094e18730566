// The host's part of the game: builds the scene that Unity's scene file would hold, runs the player
// loop, and reads typed commands from standard input, one a line, until the input ends:
//   wait S                    runs S seconds of game time
//   call Type.method [args]   calls a public method (a setter as set_Name) on the live scene
//                             component or window; a window not yet open is created first
//   click path                taps the Button at that object path
//   show                      prints each active window or panel with its texts
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("[Error] " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void BuildScene()
    {
        var canvas = new GameObject("MainCanvas");
        new GameObject("Window").transform.SetParent(canvas.transform, false);
        Add<ShowFPS>("ShowFPS");
        Add<FBIsInitialized>("FBIsInitialized");
        Add<TenJinsdk>("TenJinsdk");
        Add<buglysdk>("buglysdk");
        Add<ServerConfig>("ServerConfig");
        Add<AdMgr>("AdMgr");
        // AppLovin sends its events to the object of this name.
        Add<AppLovin_Ads>("AppLovin_Ads");
        Add<Fb_Reward1>("Fb_Reward1");
        Add<Fb_Reward2>("Fb_Reward2");
        Add<Fb_Reward3>("Fb_Reward3");
        Add<facebook_1>("facebook_1");
        Add<facebook_2>("facebook_2");
        Add<facebook_3>("facebook_3");
        Add<Fb_Banner1>("Fb_Banner1");
        Add<Admob_Banner1>("Admob_Banner1");
        Add<ZALNERIO.IAPCtrl>("IAPCtrl");
        Add<GameManage>("GameManage");
        GameObject nativeAd = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("NativeAd/LocalNativeAd"));
        nativeAd.name = "LocalNativeAd";
        nativeAd.transform.SetParent(canvas.transform, false);
    }

    static void Add<T>(string name) where T : Component
    {
        new GameObject(name).AddComponent<T>();
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                break;
            case "click":
                Click(words[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Commands: wait S | call Type.method [args] | click path | show");
                break;
        }
    }

    /// <summary>The live instance of a scene component or window, active or not; null when there is none.</summary>
    public static Component Live(Type type)
    {
        return Host.Roots.SelectMany(Tree).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
    }

    static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject g in Tree(child.gameObject)) yield return g;
    }

    static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        Type type = typeof(GameManage).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
        Component component = type == null ? null : Live(type);
        if (component == null && Enum.TryParse(typeName, out WindowID id))
            component = (Component)typeof(Program).GetMethod("Open", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type).Invoke(null, new object[] { id });
        if (component == null) throw new ArgumentException("no live " + typeName);
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= args.Length)
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault()
            ?? throw new ArgumentException(typeName + " has no public " + methodName + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            if (i < args.Length) values[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
            else values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
        }
        object result = method.Invoke(component, values);
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    /// <summary>Opens a window through WindowManage under its WindowID, as the game does.</summary>
    static T Open<T>(WindowID id) where T : GameWindow
    {
        T opened = null;
        WindowManage.Manage.createWindow<T>(id, (T window) => opened = window);
        return opened;
    }

    static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("No active button at " + path);
            return;
        }
        // As on a touch screen, a graphic that takes no raycasts lets the tap through.
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null && !graphic.raycastTarget)
        {
            Console.WriteLine(path + " takes no taps now");
            return;
        }
        button.onClick.Invoke();
    }

    static void Show()
    {
        GameObject canvas = GameObject.Find("MainCanvas");
        foreach (Transform panel in canvas.transform)
        {
            if (panel.name == "Window")
            {
                foreach (Transform window in panel) Print(window.gameObject);
            }
            else Print(panel.gameObject);
        }
    }

    static void Print(GameObject root)
    {
        if (!root.activeInHierarchy) return;
        Console.WriteLine("[" + root.name + "]");
        foreach (GameObject go in Tree(root).Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null) Console.WriteLine("  " + PathOf(go, root) + ": " + text.text);
        }
    }

    static string PathOf(GameObject go, GameObject root)
    {
        return go == root ? "." : go.transform.parent.gameObject == root ? go.name : PathOf(go.transform.parent.gameObject, root) + "/" + go.name;
    }
}
