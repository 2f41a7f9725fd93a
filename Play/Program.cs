using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: loads a level's scene, runs the frames and passes typed
/// commands to the scripts as the scene's buttons would.
/// </summary>
public static class Program
{
    public const string PrefsFile = "playerprefs.txt";

    public static int Main(string[] args)
    {
        PlayerPrefs.Load(PrefsFile);
        if(args.Length != 1 || !Open(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project Play -- road|path");
            return 2;
        }
        string line;
        while((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        Engine.Quit();
        return 0;
    }

    /// <summary>Hands SceneManager the level's builder, loads build index 0 and runs its first frame.</summary>
    public static bool Open(string level)
    {
        if(level == "road") SceneManager.builder = Scenes.Road;
        else if(level == "path") SceneManager.builder = Scenes.Path;
        else return false;
        SceneManager.Load(0);
        Engine.Frame();
        return true;
    }

    public static void Run(string line)
    {
        List<string> words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        try
        {
            if(words.Count == 0) return;
            else if(words[0] == "wait" && words.Count == 2) Wait(int.Parse(words[1]));
            else if(words[0] == "click" && (words.Count == 3 || words.Count == 4)) Click(Find(words[1]), words[2], words.Count == 4 ? words[3] : null);
            else if(words[0] == "show" && words.Count == 2) Console.WriteLine(Show(Find(words[1])));
            else if(words[0] == "prefs" && words.Count == 1) Console.WriteLine(string.Join("\n", PlayerPrefs.Lines()));
            else throw new FormatException("unknown command: " + line);
        }
        catch(Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    public static void Wait(int frames)
    {
        for(int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>NAME, or NAME#K for the K-th live object of that name.</summary>
    public static GameObject Find(string name)
    {
        int k = 1, hash = name.LastIndexOf('#');
        if(hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
        else k = 1;
        return Engine.Live().Where(g => g.name == name).Skip(k - 1).FirstOrDefault() ?? throw new ArgumentException("no object " + name + (k > 1 ? "#" + k : ""));
    }

    /// <summary>Calls METHOD on the component of the object that has it, as a button's onClick does.</summary>
    public static void Click(GameObject target, string method, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach(Component c in target.Components)
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && !x.IsStatic && x.GetParameters().Length == count);
            if(m == null) continue;
            object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try
            {
                m.Invoke(c, args);
            }
            catch(TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return;
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static object Convert(string arg, Type type)
    {
        if(type == typeof(GameObject)) return Find(arg);
        if(typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public static string Show(GameObject go)
    {
        IEnumerable<string> parts = go.Components.Where(c => !(c is Transform)).Select(Describe);
        return go.name + ": active=" + go.activeInHierarchy + " pos=" + go.transform.position + string.Concat(parts.Select(p => " | " + p));
    }

    static string Describe(Component c)
    {
        switch(c)
        {
            case Text t: return "Text \"" + t.text + "\"";
            case Image i: return "Image fill=" + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " color=" + i.color;
            case Animator a: return "Animator triggers=[" + string.Join(",", a.triggers.TakeLast(6)) + "] bools=[" + string.Join(",", a.bools.Select(p => p.Key + "=" + p.Value)) + "]";
            case ParticleSystem p: return "ParticleSystem playing=" + p.isPlaying;
            case AudioSource s: return "AudioSource playing=" + s.isPlaying + " oneShots=" + s.oneShots.Count;
            case LineRenderer l: return "LineRenderer points=" + l.positionCount + " material=" + l.material;
            case MeshRenderer r: return "MeshRenderer enabled=" + r.enabled + " material=" + r.material;
            case Behaviour b:
                IEnumerable<string> fields = b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
                    .Select(f => " " + f.Name + "=" + System.Convert.ToString(f.GetValue(b), CultureInfo.InvariantCulture));
                return b.GetType().Name + " enabled=" + b.enabled + string.Concat(fields);
            default: return c.GetType().Name;
        }
    }
}
