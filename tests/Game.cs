using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static state and the stand-in is one engine per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a fresh state, and finds what a player sees.
/// </summary>
public static class Game
{
    public static Host Start()
    {
        Reset();
        return Host.Start();
    }

    // A new game with no scene, whose scripts' static fields start over as in a new process.
    public static void Reset()
    {
        foreach (FieldInfo field in typeof(Move).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            if (!field.IsLiteral && !field.IsInitOnly)
            {
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        Engine.Reset();
    }

    // Level 1 from the menu, past the 6 s input lock.
    public static Host StartLevel()
    {
        Host host = Start();
        Play(host, "click Play", "wait 6");
        return host;
    }

    public static void Play(Host host, params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Do(command);
        }
    }

    // The route through a level into the dumpster, with two trash and two young, then its screen.
    public static void FinishLevel(Host host) => Play(host, "wait 6", "hold D 2", "press E", "hold D 2.8", "wait 2.5");

    public static Move Penny => Object.FindObjectOfType<Move>();

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => Get<Text>(name).text;

    public static bool Playing(string sound) => Get<AudioSource>(sound).isPlaying;

    public static bool Click(string name) => Engine.Click(Object.FindObjectsOfType<Button>().First(b => b.name == name));
}
