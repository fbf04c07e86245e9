/*
 * Sets up a fresh game and then carries out one text command per Run call. The constructor resets
 * the shared statics (quit flag, time scale, screen size, axes), registers the scene builders and
 * loads "splash". Run splits the line into words. "wait", "look", "axis" and "key" act at once.
 * Every other command first finds an active object by name, then does its work inside
 * Engine.Frame: invoking buttons, sending pointer events or setting slider and toggle values.
 * Between drag and release calls, touched remembers which objects are being held down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads "splash", runs frames and turns typed commands into mouse, keyboard,
/// touch and axis input; `look` prints what the screen would show.
/// </summary>
public class Player
{
    /// <summary>
    /// Names a "drag" has pressed and "release" has not yet cleared. The first drag on a name sends
    /// OnPointerDown and later ones send OnDrag. The set is keyed by name, so two objects with the
    /// same name share one entry.
    /// </summary>
    readonly HashSet<string> touched = new HashSet<string>();

    public Player()
    {
        Engine.quit = false;
        Time.timeScale = 1f;
        Screen.SetResolution(800, 600, false);
        Input.axes.Clear();
        // Registering first puts a builder for "splash" in place before that scene is loaded.
        Scenes.Register();
        SceneManager.LoadScene("splash");
        Engine.LoadScene();
    }

    public void Run(string line)
    {
        // RemoveEmptyEntries drops the empty words that repeated spaces would leave, so a blank
        // line has no words and returns.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds are divided by the frame step and rounded; with a step of 0.02, "wait 1"
                // would run 50 frames. The loop stops early once the game sets quit.
                for (int frames = (int)Math.Round(Number(words[1]) / Engine.FrameStep); frames > 0 && !Engine.quit; frames--) Engine.Frame();
                return;
            case "look":
                Look();
                return;
            case "axis":
                // The axis keeps this value until another "axis" command changes it.
                Input.axes[words[1]] = Number(words[2]);
                return;
            case "key":
                // The key name is matched ignoring case, so "space" works. One frame runs so the
                // game can see the key.
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame();
                return;
        }
        // The first match in Engine.All order wins, and inactive objects are skipped even when
        // their name matches.
        GameObject target = Engine.All().FirstOrDefault(go => go.activeInHierarchy && go.name == words[1]);
        if (target == null)
        {
            Console.WriteLine("Nothing active is named " + words[1]);
            return;
        }
        // A "release" sends this pointer with its default position, because only "drag" sets one.
        var pointer = new PointerEventData();
        switch (words[0])
        {
            case "click":
                // Mouse0 goes into keysDown as well, so the frame sees a left click along with the
                // onClick of each interactable Button on the target.
                Input.keysDown.Add(KeyCode.Mouse0);
                Engine.Frame(() =>
                {
                    foreach (Button button in target.GetComponents<Button>())
                        if (button.interactable) button.onClick.Invoke();
                });
                return;
            case "drag":
                pointer.position = new Vector2(Number(words[2]), Number(words[3]));
                Engine.Frame(() =>
                {
                    foreach (EventTrigger trigger in target.GetComponents<EventTrigger>())
                        if (touched.Contains(words[1])) trigger.OnDrag(pointer); else trigger.OnPointerDown(pointer);
                    touched.Add(words[1]);
                });
                return;
            case "release":
                Engine.Frame(() =>
                {
                    foreach (EventTrigger trigger in target.GetComponents<EventTrigger>())
                    {
                        trigger.OnPointerUp(pointer);
                        trigger.OnEndDrag(pointer);
                    }
                    // Clearing the name makes the next drag on this object begin with
                    // OnPointerDown again.
                    touched.Remove(words[1]);
                });
                return;
            case "set":
                Slider slider = target.GetComponent<Slider>();
                Toggle toggle = target.GetComponent<Toggle>();
                // Values are parsed before the frame runs, so a bad value throws before anything
                // changes. The number is only parsed when a Slider exists, and bool.Parse only
                // runs when a Toggle exists, thanks to the short-circuit &&.
                float value = slider ? Number(words[2]) : 0f;
                bool isOn = toggle && bool.Parse(words[2]);
                Engine.Frame(() =>
                {
                    if (slider)
                    {
                        slider.value = value;
                        // The listeners are invoked directly with the same value that was just
                        // set.
                        slider.onValueChanged.Invoke(value);
                    }
                    if (toggle)
                    {
                        toggle.isOn = isOn;
                        toggle.onValueChanged.Invoke(isOn);
                    }
                });
                return;
        }
        // Reached only when a target was found but the first word is none of the target commands.
        Console.WriteLine("Unknown command: " + line);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Shows at most two decimals and drops trailing zeros: 1 gives "1", 0.5 gives "0.5" and 0.333
    /// gives "0.33".
    /// </summary>
    static string Show(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

    /// <summary>
    /// Clamps to 0..1 and scales to two hex digits. For 0.5 that is 127.5, which Math.Round takes
    /// to even, 128, giving "80".
    /// </summary>
    static string Hex(float channel) { return ((int)Math.Round(Math.Clamp(channel, 0f, 1f) * 255)).ToString("X2"); }

    /// <summary>Every active object, indented under its parent, with what the screen shows of it.</summary>
    public void Look()
    {
        foreach (GameObject go in Engine.All().Where(go => go.activeInHierarchy))
        {
            // Depth counts the object itself plus each ancestor, so a root has depth 1 and no
            // indent. inCanvas turns true if any of them holds a Canvas.
            int depth = 0;
            bool inCanvas = false;
            for (Transform t = go.transform; t != null; t = t.parent, depth++)
                inCanvas |= t.GetComponent<Canvas>() != null;
            string line = new string(' ', 2 * (depth - 1)) + go.name;
            foreach (Component c in go.GetComponents<Component>())
            {
                // Newlines are escaped so that each object stays on one output line.
                if (c is TextMeshProUGUI text) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
                // A colour is printed, as #RRGGBBAA, only for graphics whose Draws() is true.
                if (c is Graphic graphic && graphic.Draws()) line += " #" + Hex(graphic.color.r) + Hex(graphic.color.g) + Hex(graphic.color.b) + Hex(graphic.color.a);
                if (c is CanvasGroup group) line += " alpha " + Show(group.alpha);
                if (c is Button button && !button.interactable) line += " (not interactable)";
                if (c is Slider slider) line += " value " + Show(slider.value);
                if (c is Toggle toggle) line += toggle.isOn ? " on" : " off";
                if (c is AudioSource audio) line += " volume " + Show(audio.volume) + (audio.isPlaying ? " playing" : "");
            }
            // Only objects outside any canvas get a world position appended.
            if (!inCanvas)
            {
                Vector3 p = go.transform.position;
                line += " at (" + Show(p.x) + ", " + Show(p.y) + ", " + Show(p.z) + ")";
            }
            Console.WriteLine(line);
        }
    }
}
