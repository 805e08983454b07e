/*
 * Runs the game scripts from text commands. Main loads the scene "Main", then reads lines until
 * input ends or Engine.quit is set. Do splits each line into a command word and a name, which is
 * the rest of the line joined by single spaces. It feeds input into Input, steps frames through
 * Frame, and prints state. Input set before a frame is cleared by Engine.Step after it, so each
 * tap, key or touch lasts exactly one frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host that does the engine's part: it starts in Main and reads one command a line from
/// standard input (shared/JOBS.md lists them), runs frames and prints what show and prefs ask for.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // With the invariant culture, float.Parse in "wait" and the "0.00" formats use a dot on
        // any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Do("scene Main");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // A bare command gives a null name: "tap" then taps the screen centre, and "show" lists
        // every active object.
        string name = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
        switch (words[0])
        {
            case "scene":
                Scenes.Register();
                Engine.Load(name);
                break;
            case "pref":
                // The key is every word between the command and the last word, which must be an
                // integer, e.g. "pref Distance treveled 600" stores 600 under "Distance treveled".
                PlayerPrefs.SetInt(string.Join(" ", words.Skip(1).Take(words.Length - 2)), int.Parse(words[words.Length - 1]));
                break;
            case "tap":
                Input.mouse = true;
                // A named object is tapped at its screen point from the main camera, e.g. one at
                // the camera's x + 1 and the same y lands on (500, 300).
                Input.mousePosition = name == null ? new Vector3(400, 300, 0) : Camera.main.WorldToScreenPoint(Find(name).transform.position);
                Frame();
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so "key Space" works and "key space" throws.
                Input.keys.Add(Enum.Parse<KeyCode>(name));
                Frame();
                break;
            case "swipe":
                // A swipe spans three frames, Began at the centre, then Moved and Ended 100 pixels
                // off it; any other direction word gives no offset.
                int x = name == "left" ? -100 : name == "right" ? 100 : 0;
                int y = name == "down" ? -100 : name == "up" ? 100 : 0;
                Touch(TouchPhase.Began, 0, 0, 1);
                Touch(TouchPhase.Moved, x, y, 1);
                Touch(TouchPhase.Ended, x, y, 1);
                break;
            case "doubletap":
                Touch(TouchPhase.Began, 0, 0, 1);
                // The second frame reports tapCount 2.
                Touch(TouchPhase.Ended, 0, 0, 2);
                break;
            case "wait":
                // Thirty frames per second matches Engine's deltaTime of 1/30, so "wait 1.5" runs
                // 45 frames; it stops early once a frame sets quit.
                for (int frames = (int)Math.Round(float.Parse(name) * 30); frames > 0 && !Engine.quit; frames--)
                {
                    Frame();
                }
                break;
            case "send":
                // Object and method are single words here, unlike "tap"; an optional fourth word
                // names an object whose Collider is passed as the argument.
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Find(words[3]).GetComponent<Collider>() : null);
                break;
            case "show":
                Show(name);
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> saved in PlayerPrefs.saved)
                {
                    Console.WriteLine(saved.Key + " = " + saved.Value);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // The active object of that name first, else an inactive one
    public static GameObject Find(string name)
    {
        // First throws when no object of that name exists, active or not.
        return GameObject.Find(name) ?? Engine.objects.First(o => o.name == name);
    }

    static void Touch(TouchPhase phase, float x, float y, int taps)
    {
        // The single touch replaces any earlier one; offsets are measured from the screen centre
        // (400, 300).
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(400 + x, 300 + y), tapCount = taps } };
        Frame();
    }

    static void Frame()
    {
        Engine.Step();
        if (Engine.quit)
        {
            // Printed by the frame that set quit; Main's loop then stops reading.
            Console.WriteLine("quit");
        }
    }

    static void Show(string name)
    {
        Console.WriteLine("level " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00"));
        foreach (GameObject shown in Engine.objects.Where(o => o.activeInHierarchy && (name == null || o.name == name)))
        {
            List<string> parts = new List<string> { shown.name, shown.transform.position.ToString() };
            // Scale is printed only when its x differs from 1.
            if (shown.transform.localScale.x != 1)
            {
                parts.Add("scale " + shown.transform.localScale.x);
            }
            // Each component adds at most one part; Describe's nulls are dropped.
            parts.AddRange(shown.components.Select(Describe).Where(part => part != null));
            Console.WriteLine(string.Join("  ", parts));
        }
    }

    static string Describe(Component c)
    {
        // The first matching type wins, so a disabled UISlider still prints "slider"; the generic
        // "off" is reached only by behaviours no earlier line claims, such as a disabled
        // GUITexture.
        if (c is UILabel) return "label \"" + ((UILabel)c).text + "\"";
        if (c is TextMesh) return "text \"" + ((TextMesh)c).text + "\"";
        if (c is Renderer) return "colour " + ((Renderer)c).material.color;
        if (c is UISlider) return "slider " + ((UISlider)c).sliderValue.ToString("0.00");
        if (c is HUDText) return "hud \"" + string.Join(", ", ((HUDText)c).shown.Select(e => e.text)) + "\"";
        if (c is ParticleSystem) return "particles " + (((ParticleSystem)c).isPlaying ? "playing" : "stopped");
        if (c is GUITexture && ((GUITexture)c).enabled) return "texture " + ((GUITexture)c).color;
        if (c is AudioSource)
        {
            AudioSource sound = (AudioSource)c;
            return "sound " + (sound.isPlaying ? "playing" : "stopped") + (sound.mute ? " muted" : "");
        }
        if (c is Animation && ((Animation)c).current != null)
        {
            Animation clips = (Animation)c;
            return "clip " + clips.current.name + " x" + clips.current.speed.ToString("0.00") + (clips.isPlaying ? "" : " (ended)");
        }
        if (c is Behaviour && !((Behaviour)c).enabled) return c.GetType().Name + " off";
        return null;
    }
}
