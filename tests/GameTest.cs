using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state (singletons, PlayerPrefs, GameManager.OnGameOver), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and drives the start's own scenes and commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
    }

    protected static void Play(params string[] commands)
    {
        foreach(string command in commands) Program.Run(command);
    }

    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static GameObject[] All(string name) => Engine.Live().Where(g => g.name == name).ToArray();
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
}
