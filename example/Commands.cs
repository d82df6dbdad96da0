/*
 * Turns one typed line into a player action and returns the reply as text. Run checks the word
 * count, then hands the words to a handler that finds the named object and acts on it. Click, send
 * and move then pass their reply through Frame, which steps the engine so the action takes effect.
 * Frame also notices a scene load and steps once more. Wait runs the engine for the given seconds,
 * and show only reads state. Any exception a handler throws becomes an "error:" reply rather than
 * ending the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player does, as typed commands: each but wait and show runs one frame after it, as the
/// engine handles input inside a frame.
/// </summary>
public static class Commands
{
    public const string Usage = "Commands: click NAME, send NAME METHOD [ARG], move NAME X Y Z, wait SECONDS, show NAME, quit";

    /// <summary>
    /// The Animator bools that Show checks and lists when true. Any other parameter never appears
    /// in its output.
    /// </summary>
    static readonly string[] AnimatorFlags = { "Open", "Close", "Stand", "ReachedDestination" };

    /// <summary>The messages that the scenes' animation clips and event bindings send; send reaches no other.</summary>
    static readonly string[] SceneMessages = { "ShowO", "Hide", "DialogApearing", "KidsLeftBehind", "StopRefresh",
        "EnablePassengerAgents", "DoBoardOnBus", "DoDropFromBus", "WatchVideo" };

    public static string Run(string line)
    {
        // Runs of spaces collapse, so "click  Play" still gives two words. An empty line gives no
        // words, so command is "" and args is -1, which fails the count check and returns Usage.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = w.Length > 0 ? w[0] : "";
        int args = w.Length - 1;
        // Send takes two or three arguments, move takes exactly four, and every other command
        // takes one. For example, "move Bus 1 2 3" has five words, so args is 4 and it passes. An
        // unknown command with one argument passes this check and reaches the default case.
        if (command == "send" ? args != 2 && args != 3 : args != (command == "move" ? 4 : 1))
            return Usage;
        try
        {
            switch (command)
            {
                case "click":
                    return Frame(Click(w[1]));
                case "send":
                    // The message name is checked against the list before any object is looked up.
                    // A refused send therefore never steps a frame.
                    if (!SceneMessages.Contains(w[2]))
                        return "refused: send reaches only " + string.Join(", ", SceneMessages);
                    // The optional fourth word is typed by Arg. Without it, SendMessage gets a
                    // null argument.
                    return Frame(Send(w[1], w[2], w.Length > 3 ? Arg(w[3]) : null));
                case "move":
                    // Each coordinate goes through Number. A word that is not a number makes
                    // float.Parse throw, and the catch below turns that into an "error:" reply.
                    return Frame(Move(w[1], new Vector3(Number(w[2]), Number(w[3]), Number(w[4]))));
                case "wait":
                    // No Frame follows, because EngineHost.Run covers the time itself. The reply
                    // reports Time.timeScale so a paused game, with scale 0, shows.
                    EngineHost.Run(Number(w[1]));
                    return "waited " + w[1] + " s; time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture);
                case "show":
                    return Show(w[1]);
                default:
                    return Usage;
            }
        }
        catch (Exception e)
        {
            // As the engine does with an exception in an event handler: it is reported and play goes on.
            return "error: " + e.Message;
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Tries int, then float, then bool, and otherwise keeps the text. So "3" becomes int 3, "2.5"
    /// becomes float 2.5, "true" or "True" becomes a bool, and "Bus" stays a string. Trying int
    /// first keeps whole numbers from arriving as floats.
    /// </summary>
    static object Arg(string s)
    {
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            return f;
        if (bool.TryParse(s, out bool b))
            return b;
        return s;
    }

    static string Frame(string answer)
    {
        // The load counter read before the step shows whether that frame loaded a scene. If the
        // count is unchanged, the answer is returned after one step.
        int loads = EngineHost.Loads;
        EngineHost.Step();
        if (loads == EngineHost.Loads)
            return answer;
        // A new scene has had its first frame before the player can act in it.
        EngineHost.Step();
        return answer + "; scene " + EngineHost.Scene + " loaded";
    }

    /// <summary>A tap: presses the button or flips the toggle, when active and interactable.</summary>
    static string Click(string name)
    {
        // GameObject.Find returns only active objects, so a hidden button reports as not active
        // rather than not found.
        GameObject go = GameObject.Find(name);
        if (go == null)
            return name + " is not an active object";
        Selectable s = go.GetComponent<Selectable>();
        if (s == null)
            return name + " is neither a button nor a toggle";
        if (!s.interactable)
            return name + " is not interactable";
        // Setting isOn on a toggle fires its onValueChanged listeners. A button instead has its
        // onClick listeners invoked directly.
        if (s is Toggle t)
            t.isOn = !t.isOn;
        else
            ((Button)s).onClick.Invoke();
        return "clicked " + name;
    }

    static string Send(string name, string method, object arg)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            return name + " is not an active object";
        // The object's scripts get the call through SendMessage, with the parsed argument.
        go.SendMessage(method, arg);
        return "sent " + method + " to " + name;
    }

    static string Move(string name, Vector3 to)
    {
        // EngineHost.Find can return an object that is not active. The activeInHierarchy check
        // below rejects an object whose own flag or any parent's flag is off.
        GameObject go = EngineHost.Find(name);
        if (go == null || !go.activeInHierarchy)
            return name + " is not an active object";
        go.transform.position = to;
        return "moved " + go.name + " to " + to;
    }

    /// <summary>What a player sees of an object.</summary>
    public static string Show(string name)
    {
        // Unlike Click and Send, this uses EngineHost.Find, and an object it returns is still
        // described when inactive. The parts follow a fixed order with position last.
        GameObject go = EngineHost.Find(name);
        if (go == null)
            return "no object " + name;
        var parts = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") };
        if (go.GetComponent<Text>() is Text text)
            parts.Add("text \"" + text.text + "\"");
        if (go.GetComponent<Toggle>() is Toggle toggle)
            parts.Add(toggle.isOn ? "on" : "off");
        if (go.GetComponent<Selectable>() is Selectable sel)
            parts.Add(sel.interactable ? "interactable" : "not interactable");
        if (go.GetComponent<Image>() is Image image)
            parts.Add("colour " + image.color);
        // Only the first material's colour is shown. BusModel puts the "outside" material in that
        // slot.
        if (go.GetComponent<MeshRenderer>() is MeshRenderer mesh)
            parts.Add("paint " + mesh.materials[0].color);
        if (go.GetComponent<Animator>() is Animator anim)
            parts.Add("animator [" + string.Join(" ", AnimatorFlags.Where(anim.GetBool)) + "]");
        if (go.GetComponent<SoundController>() is SoundController sounds)
            parts.Add(sounds.BackGAudioSource != null && sounds.BackGAudioSource.isPlaying ? "music playing" : "music off");
        if (go.GetComponent<ParticleSystem>() is ParticleSystem ps)
            parts.Add("emission " + (ps.emission.enabled ? "on" : "off"));
        if (go.GetComponent<Rigidbody>() is Rigidbody rb)
            parts.Add(rb.isKinematic ? "kinematic" : "driving");
        // The parent's name is added only when there is a parent. A root object shows only its
        // position.
        parts.Add("at " + go.transform.position + (go.transform.parent ? " under " + go.transform.parent.name : ""));
        return string.Join(", ", parts);
    }
}
