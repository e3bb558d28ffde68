/*
 * Runs the game from text commands with no real screen. Launch registers the scene builders, loads
 * scene 0 and steps one frame. Do then turns each command into fixed frames of Frame seconds or
 * into input. A tap looks up a public method by name and exact argument types among a named
 * object's components, invokes it and steps one frame. Drag and release go to the joystick
 * singleton, and show prints the enabled texts, images and buttons.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host's part: starts the menu scene and carries out typed commands as a player's touches.
/// </summary>
public static class Game
{
    public const float Frame = 0.02f;

    public static void Launch()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Run(1, Frame);
    }

    /// <summary>Carries out one command line: wait S, tap NAME METHOD [ARG], drag X Y, release or show.</summary>
    public static void Do(string line)
    {
        // A null separator array splits on any whitespace, and the empty entries that repeated
        // spaces leave are dropped.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            // Seconds become whole frames, so wait 1 runs 50 frames of 0.02 s.
            case "wait": Engine.Run((int)Math.Round(Number(w[1]) / Frame), Frame); break;
            case "tap": Tap(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "drag": Joystick.Instance.OnDrag(new PointerEventData { position = new Vector2(Number(w[1]), Number(w[2])) }); break;
            case "release": Joystick.Instance.OnPointerUp(new PointerEventData()); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // As a button wired to METHOD of a component on the active object NAME, then one frame.
    static void Tap(string name, string method, string arg)
    {
        // An argument that parses as an int is passed as one, otherwise as the string, and method
        // parameters must match these types exactly.
        object[] args = arg == null ? new object[0] : new object[] { int.TryParse(arg, out int i) ? i : arg };
        var call = GameObject.Find(name)?.GetComponents<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == method).Select(m => (c, m)))
            .FirstOrDefault(p => p.m.GetParameters().Select(x => x.ParameterType).SequenceEqual(args.Select(a => a.GetType())));
        if (call?.m == null) { Console.WriteLine("nothing to tap: " + name + " " + method); return; }
        call.Value.m.Invoke(call.Value.c, args);
        Engine.Run(1, Frame);
    }

    static void Show()
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine(t.gameObject.name + ": " + t.text);
        foreach (var i in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled))
            Console.WriteLine(i.gameObject.name + ": fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " " + i.color);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled))
            Console.WriteLine(b.gameObject.name + ": interactable " + b.interactable);
        // Objects are grouped by name, so three objects named Coin print as Coin x3.
        Console.WriteLine("objects: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>()
            .GroupBy(g => g.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
    }

    /// <summary>
    /// The invariant culture keeps the dot as the decimal separator on any locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
