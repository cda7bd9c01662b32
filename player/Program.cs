// The example that does the Unity player's part: starts at scene 0, runs frames in simulated
// time and reads typed commands (one a line) from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Simulated seconds run after each command.</summary>
    public const double StepSeconds = 3;

    /// <summary>
    /// Runs the start-up frames, then reads commands until input ends, a command returns false or
    /// the game asks to quit; the result is always 0.
    /// </summary>
    public static int Main()
    {
        Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without running any frames.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Each command is echoed with a "> " prefix ahead of its output, so a transcript pairs
            // each command with what it prints.
            Console.WriteLine("> " + line);
            if (!Execute(line)) break;
        }
        return 0;
    }

    public static void Start()
    {
        // Sets the invariant culture for this thread and for later threads, so numbers such as the
        // scale printed by Show do not depend on the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Setup();
        Host.LoadScene(0);
        Host.RunSeconds(4);
    }

    /// <summary>Runs one command and the frames after it; false once the player should stop.</summary>
    public static bool Execute(string line)
    {
        // Only the first space splits: "type Canvas/Name Ann Lee" gives the command "type" and the
        // rest "Canvas/Name Ann Lee".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                Button button = Host.Find(rest)?.GetComponent<Button>();
                if (button == null) Host.Print("no button at " + rest);
                else if (Host.Tap(button) is string why) Host.Print("tap ignored: " + rest + ": " + why);
                break;
            case "type":
                // The path ends at the first space and the text keeps its own spaces; with no
                // text, the field is given an empty string.
                string[] parts = rest.Split(' ', 2);
                InputField field = Host.Find(parts[0])?.GetComponent<InputField>();
                if (field == null) Host.Print("no input field at " + parts[0]);
                else Host.TypeText(field, parts.Length > 1 ? parts[1] : "");
                break;
            case "back":
                Host.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // wait runs its own number of seconds in place of StepSeconds, so it returns here
                // instead of breaking to the common step.
                Host.RunSeconds(double.Parse(rest, CultureInfo.InvariantCulture));
                return !Application.quitRequested;
            case "show":
                // show only prints the active hierarchy and runs no frames.
                foreach (GameObject root in Host.Roots()) Show(root, 0);
                return true;
            case "push":
                Push(rest);
                break;
            case "quit":
                return false;
            default:
                Host.Print("unknown command: " + words[0]);
                return true;
        }
        // tap, type, back and push reach this point, as does a missing button or field, so each of
        // them is followed by StepSeconds of frames.
        Host.RunSeconds(StepSeconds);
        return !Application.quitRequested;
    }

    /// <summary>push TITLE BODY [key=value ...]: the first word is the title, key=value words are the data.</summary>
    static void Push(string text)
    {
        // "push Win you won level=3" gives the title Win, the body "you won" and Data level=3; the
        // first word is the title even if it holds =, a repeated key keeps its last value, and
        // empty text gives an empty title and body.
        List<string> words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        FirebaseMessage message = new FirebaseMessage { From = "player" };
        foreach (string pair in words.Skip(1).Where(w => w.Contains('=')))
            message.Data[pair.Split('=', 2)[0]] = pair.Split('=', 2)[1];
        message.Notification = new FirebaseNotification
        {
            Title = words.FirstOrDefault() ?? "",
            Body = string.Join(" ", words.Skip(1).Where(w => !w.Contains('='))),
        };
        FirebaseMessaging.Deliver(message);
    }

    static void Show(GameObject g, int depth)
    {
        // An inactive object hides its whole subtree, because its children are never visited.
        if (!g.activeSelf) return;
        string line = new string(' ', depth * 2) + g.name;
        Text text = g.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Button button = g.GetComponent<Button>();
        if (button != null) line += button.interactable ? " [button]" : " [button, off]";
        Image image = g.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
        // Objects whose names start with Pin also print their local position, and their x scale
        // when it is not 1, e.g. " scale 1.5".
        if (g.name.StartsWith("Pin"))
            line += " at " + g.transform.localPosition + (g.transform.localScale.x != 1 ? " scale " + g.transform.localScale.x.ToString("0.##") : "");
        Host.Print(line);
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }
}
