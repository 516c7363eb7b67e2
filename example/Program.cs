// The host's part: starts the game and plays the player's actions, one a line from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using zFrame.UI;

public static class Game
{
    /// <summary>
    /// Last stick position from a "stick" action; it is kept across frames and sent again in every
    /// Frame until a zero stick clears it.
    /// </summary>
    static Vector2 stick;

    public static void Main()
    {
        Begin();
        string line;
        // Reading stops at end of input, or once the game has called Application.Quit, which sets
        // the flag Host.Quit reads.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            Act(line);
        }
    }

    public static void Begin()
    {
        // Reset must come first, because it clears the scene and prefab lists that Register fills.
        Host.Reset();
        stick = Vector2.zero;
        Scenes.Register();
        Host.Load(0);
        // One frame runs Start on the first scene's scripts before any action is read.
        Host.Frame();
    }

    static bool Number(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

    // The joystick that is shown, or null.
    static Joystick ShownJoystick() => GameObject.FindGameObjectWithTag("Joystick")?.GetComponent<Joystick>();

    // The stick is held down while it is off centre: the joystick reports it every frame.
    static void Frame()
    {
        // A zero stick sends nothing here; its release is sent once through OnPointerUp in Act.
        if (stick.magnitude > 0) ShownJoystick()?.OnValueChanged.Invoke(stick);
        Host.Frame();
    }

    /// <summary>
    /// World position to screen point, so that Tap and Drag can aim their rays and drops at an
    /// object.
    /// </summary>
    static Vector2 Screen(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);

    public static void Act(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without an echo.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line);
        // The second word names a live object; the first one with that name is used, or null.
        GameObject g = w.Length > 1 ? Host.Find(w[1]) : null;
        switch (w[0])
        {
            case "wait" when w.Length == 2 && Number(w[1], out float seconds):
                // Seconds become whole frames: "wait 1" gives 1 / 0.02 = 50 frames. The loop stops
                // early if the game quits.
                for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Host.Quit; i--) Frame();
                return;
            case "stick" when w.Length == 3 && Number(w[1], out float x) && Number(w[2], out float y):
                stick = new Vector2(x, y);
                // A zero stick releases the pointer, which clears each character's input; other
                // values reach the joystick only in Frame.
                if (stick.magnitude == 0) ShownJoystick()?.OnPointerUp.Invoke(stick);
                return;
            case "press" when g && g.GetComponent<Button>():
                // A button that is not active in the hierarchy is not clicked.
                if (g.activeInHierarchy) g.GetComponent<Button>().onClick.Invoke();
                else Console.WriteLine(w[1] + " is not shown");
                return;
            case "tap" when g && Camera.main:
                Host.Tap(Screen(g));
                return;
            // Drags the item slot "UGrad" from where it stands to the named object's screen point.
            case "drag" when g && Camera.main && Host.Find("UGrad"):
                Host.Drag(Host.Find("UGrad"), Screen(g));
                return;
            case "send" when g && w.Length > 2:
                Host.Send(g, w[2]);
                return;
            case "show" when g:
                Image image = g.GetComponent<Image>();
                RawImage raw = g.GetComponent<RawImage>();
                Console.WriteLine($"{g.name}: active {g.activeInHierarchy}, position {g.transform.position}, rotation {g.transform.rotation.eulerAngles}"
                    + (image ? ", picture " + image.sprite?.name : "") + (raw ? ", colour " + raw.color : "") + ", progress " + PlayerPrefs.GetInt("Scene"));
                return;
        }
        // Any action whose guard fails ends up here, including a known action with a missing name
        // or bad numbers.
        Console.WriteLine("unknown action or name: " + line);
    }
}
