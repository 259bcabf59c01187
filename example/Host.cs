/*
 * Drives the game from typed commands. Start registers the scenes and loads the first one. Do
 * parses one command, sets key, touch, click or slider input on the Engine's shared state, then
 * runs frames through Run. Status reads the live objects back into one line. Time moves only
 * inside Run, at sixty frames for each second asked for, and Do answers with the status, or with a
 * reason line when a command can't be read or its target isn't found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: starts scene 0, turns typed commands into input and frames, and shows a
/// status line of what a player would see.
/// </summary>
public class Host
{
    /// <summary>
    /// Set by the Application.quitting handler that Start attaches; Run stops early on it and
    /// Program's read loop ends on it.
    /// </summary>
    public bool hasQuit;

    public static Host Start()
    {
        Host host = new Host();
        // The scenes are registered before LoadFirstScene needs them, and the quitting handler is
        // attached before the first scene loads, so a quit raised during that load is still seen.
        Engine.Reset();
        Scenes.Register();
        Application.quitting += () => host.hasQuit = true;
        Engine.LoadFirstScene();
        return host;
    }

    public void Run(float seconds)
    {
        int loads = 0;
        // The frame count is seconds times 60, rounded: wait 2 runs 120 frames and hold with 0.5
        // runs 30; the loop ends early once the game quits.
        for (int i = (int)Math.Round(seconds * 60); i > 0 && !hasQuit; i--)
        {
            // Read before each frame, so after the loop a changed count means the last frame
            // loaded a scene.
            loads = Engine.sceneLoads;
            Engine.Frame();
        }
        // A scene loaded on the last frame gets its first frame, so the status shows it as drawn.
        if (loads != Engine.sceneLoads)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs one command and returns the status line, or a line saying why it did nothing.
    /// </summary>
    public string Do(string command)
    {
        // Only read and lookup failures become a reason line: a bad number throws FormatException,
        // an unknown key name ArgumentException, and a missing argument IndexOutOfRangeException;
        // other exceptions reach the caller.
        try
        {
            return Execute(command);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "cannot read: " + command;
        }
    }

    string Execute(string command)
    {
        // The command word is split off once, and the rest is split on single spaces, so two
        // spaces in a row give an empty argument that fails to parse.
        string[] words = command.Trim().Split(' ', 2);
        string[] args = words.Length > 1 ? words[1].Split(' ') : new string[0];
        // Invariant culture reads 0.5 the same under any machine locale.
        float Number(int i) => float.Parse(args[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                Run(Number(0));
                break;
            case "hold":
            case "press":
                // The name is upper-cased before the case-sensitive Enum.Parse, so it matches only
                // a KeyCode member whose name is all upper case.
                KeyCode key = Enum.Parse<KeyCode>(args[0].ToUpperInvariant());
                float seconds = words[0] == "hold" ? Number(1) : Engine.frameSeconds;
                // The key enters keysDown once and stays in keysHeld for the whole Run; press
                // holds it for one Engine.frameSeconds.
                Engine.keysDown.Add(key);
                Engine.keysHeld.Add(key);
                Run(seconds);
                Engine.keysHeld.Remove(key);
                break;
            case "click":
                // The name is the whole rest of the command, spaces included. Scenes gives
                // MainMenu, Restart and Quit to both the pause menu and the level-complete screen;
                // the first match found is clicked.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
                if (!button)
                {
                    return "no active button " + words[1];
                }
                Engine.Click(button);
                Run(Engine.frameSeconds);
                break;
            case "slide":
                Slider slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == args[0]);
                if (!slider)
                {
                    return "no active slider " + args[0];
                }
                slider.value = Number(1);
                slider.onValueChanged.Invoke();
                Run(Engine.frameSeconds);
                break;
            case "touch":
            case "drag":
            case "release":
                Touch touch = Engine.touches.FirstOrDefault();
                touch.phase = words[0] == "touch" ? TouchPhase.Began : words[0] == "drag" ? TouchPhase.Moved : TouchPhase.Ended;
                // Without two numbers the touch keeps its last position: touch 100 200, drag 150
                // 200, release ends at (150, 200).
                touch.position = args.Length > 1 ? new Vector2(Number(0), Number(1)) : touch.position;
                // The list is emptied and the edited touch put back, so it holds one touch at
                // most.
                Engine.touches.Clear();
                Engine.touches.Add(touch);
                Run(Engine.frameSeconds);
                break;
            default:
                return "unknown command: " + command;
        }
        return Status();
    }

    public string Status()
    {
        List<string> parts = new List<string>
        {
            $"scene {SceneManager.GetActiveScene().buildIndex} t={Engine.time:0.00}"
        };
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas)
        {
            parts.Add("ui: " + string.Join(", ", Shown(canvas.transform)));
        }
        Move penny = Object.FindObjectOfType<Move>();
        if (penny)
        {
            Animator animator = penny.GetComponent<Animator>();
            string flags = string.Join(" ", animator.bools.Where(b => b.Value).Select(b => b.Key));
            string[] sprites = { "Baby1", "Baby2", "Baby3", "HissSprite" };
            // All four names must exist, as Scenes makes them under Penny; Penny herself is listed
            // first when her own renderer is on.
            string shown = string.Join(" ", sprites.Where(s => GameObject.Find(s).GetComponent<SpriteRenderer>().enabled).Prepend(penny.GetComponent<SpriteRenderer>().enabled ? "Penny" : null).Where(s => s != null));
            parts.Add($"Penny {penny.transform.position} {(penny.isFacingRight ? "right" : "left")} [{flags}] sprites [{shown}]");
            parts.Add("checkpoint " + penny.GetComponent<SpawnAtCheckpoint>().currentCheckpoint?.name);
        }
        // ZZZ is read as the enemy's first child, which holds because Scenes makes ZZZ before
        // Exclamation; the bang shows while the ExclamationAnim object's renderer is enabled.
        IEnumerable<string> enemies = Object.FindObjectsOfType<Patrol>().Select(e =>
            $"{e.name} {e.state} {e.transform.position}"
            + (e.GetComponent<ShowZZZIfStatic>() && e.transform.GetChild(0).gameObject.activeSelf ? " ZZZ" : "")
            + (e.GetComponentInChildren<ExclamationAnim>().GetComponent<SpriteRenderer>().enabled ? " !" : ""));
        parts.Add("enemies: " + string.Join("; ", enemies));
        Camera camera = Object.FindObjectOfType<Camera>();
        CinemachineVirtualCamera vcam = Object.FindObjectOfType<CinemachineVirtualCamera>();
        if (camera)
        {
            // With the 0.## format a size of 5 prints as 5 and 4.25 as 4.25.
            parts.Add($"camera {camera.orthographicSize:0.##} vcam {vcam.m_Lens.OrthographicSize:0.##}");
        }
        parts.Add("playing: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name)));
        // The scene must hold an AudioOptions with a mixer; Scenes.Level adds none, so in a level
        // the one on the menu's GameManager must still exist.
        AudioOptions options = Object.FindObjectOfType<AudioOptions>();
        options.masterMixer.GetFloat("musicVolume", out float music);
        options.masterMixer.GetFloat("sfxVolume", out float sfx);
        parts.Add($"musicVolume {music:0.00} sfxVolume {sfx:0.00}");
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// Depth first, each child before its own children; entries read like TrashText "3" or Use
    /// (JumpInBoxImage).
    /// </summary>
    static IEnumerable<string> Shown(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            // Skipping here also skips the whole subtree, since the recursion comes after this
            // check.
            if (!child.activeSelf)
            {
                continue;
            }
            Text text = child.GetComponent<Text>();
            Button button = child.GetComponent<Button>();
            Image image = child.GetComponent<Image>();
            string shown = child.name;
            shown += text ? $" \"{text.text}\"" : "";
            shown += button && button.image.sprite ? $" ({button.image.sprite.name})" : "";
            shown += button && !button.enabled ? " (locked)" : "";
            // Dim means the red or alpha channel is below 1, as with colour (1, 1, 1, 0.5).
            shown += image && (image.color.r < 1 || image.color.a < 1) ? " (dim)" : "";
            yield return shown;
            foreach (string inner in Shown(child.transform))
            {
                yield return inner;
            }
        }
    }
}
