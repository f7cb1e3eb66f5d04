// The program's start: starts scene FirstLoad, then reads the player's touches as commands from standard input, one a
// line, until the input ends or the game quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

public static class Commands
{
    /// <summary>
    /// Builds FirstLoad before any input is read. Engine.quit is checked before each read, so a
    /// command that quits the game ends the loop without waiting for another line.
    /// </summary>
    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Each command is echoed first, so the output shows which lines it produced.
        Console.WriteLine("> " + line);
        // Runs of spaces give no empty words, so a blank line has no words and is skipped.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Invariant culture reads 0.5 the same in every locale. A missing word throws
        // IndexOutOfRangeException and a bad number throws FormatException; both are caught below.
        float Number(int i) => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Number(1)); break;
                case "click": Click(w[1]); break;
                case "press": Hold(ETCInput.controls, w[1], 0); break;
                case "hold": Hold(ETCInput.controls, w[1], Number(2)); break;
                // Parsing through KeyCode turns an unknown key name into an ArgumentException,
                // which is caught below.
                case "key": Hold(Input.keys, Enum.Parse<KeyCode>(w[1]).ToString(), 0); break;
                case "holdkey": Hold(Input.keys, Enum.Parse<KeyCode>(w[1]).ToString(), Number(2)); break;
                // Joystick prints its own message and returns null when there is none, so the call
                // is skipped.
                case "drag": Joystick()?.Drag(new Vector2(Number(1), Number(2))); break;
                case "release": Joystick()?.Release(); break;
                case "tilt": Input.gyro.rotationRateUnbiased = new Vector3(Number(1), Number(2), Number(3)); break;
                case "screen": Screen(); break;
                default: Console.WriteLine("unknown command " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only errors from reading the words reach here; any other exception from a command
            // goes on to the caller.
            Console.WriteLine("cannot read: " + line);
        }
    }

    // Down, then up after one frame or after the given time.
    static void Hold(Presses presses, string name, float seconds)
    {
        // Presses stamps each change for the next frame, so the frames run below are the first to
        // see the press. The release is seen one frame later; hold 0.5 keeps the control down for
        // 15 frames of 1/30 s.
        presses.Set(name, true);
        if (seconds > 0) Engine.Run(seconds);
        else Engine.Frame();
        presses.Set(name, false);
    }

    static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        // A button that is missing, disabled or hidden by Visible is not clicked. Guard logs an
        // exception from a listener instead of ending the command loop.
        if (button == null || !button.enabled || !Visible(button.gameObject)) Console.WriteLine("cannot click " + name);
        else Engine.Guard(button.onClick.Invoke);
    }

    static ETCJoystick Joystick()
    {
        var joystick = UnityEngine.Object.FindObjectsOfType<ETCJoystick>().FirstOrDefault();
        if (joystick == null) Console.WriteLine("no joystick here");
        return joystick;
    }

    // Active, and no localScale of 0 on it or its parents.
    public static bool Visible(GameObject g)
    {
        // Walks up to the root. A zero scale anywhere hides the object even while it is active, as
        // DetectWater does to drinkbg.
        for (var t = g.transform; t != null; t = t.parent) if (t.localScale == Vector3.zero) return false;
        return g.activeInHierarchy;
    }

    static void Screen()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Made into an array once because both loops below walk it.
        var all = Engine.Hierarchy().ToArray();
        foreach (var g in all.Where(Visible))
        {
            var text = g.GetComponent<Text>();
            var image = g.GetComponent<Image>();
            if (text) Console.WriteLine("ui " + g.name + " \"" + text.text + "\"");
            if (image)
            {
                var at = image.rectTransform.anchoredPosition;
                // A fill of 0.456 prints as 0.46, and an anchored x of 12.6 prints as 13.
                Console.WriteLine(Invariant($"ui {g.name} fill={image.fillAmount:F2} at {(int)Math.Round(at.x)} {(int)Math.Round(at.y)}") + (image.sprite ? " sprite " + image.sprite.name : ""));
            }
            if (!text && !image && g.GetComponent<Button>()) Console.WriteLine("ui " + g.name);
        }
        // World lines test activeInHierarchy, not Visible, so zero-scale objects still appear; an
        // object is listed when it has a tag or an Animator.
        foreach (var g in all.Where(g => g.activeInHierarchy && (g.tag != "Untagged" || g.GetComponent<Animator>())))
        {
            var p = g.transform.position;
            var animator = g.GetComponent<Animator>();
            var skin = g.transform.GetComponentInChildren<SkinnedMeshRenderer>();
            var c = skin ? skin.materials[0].color : default;
            Console.WriteLine(Invariant($"world {g.name} {g.tag} {p.x:F1} {p.y:F1} {p.z:F1} {(animator ? animator.State : "-")}") + (skin ? Invariant($" colour {c.r:F2} {c.g:F2} {c.b:F2}") : ""));
        }
    }
}
