// The Unity player's part: boots the game as its first scene would, runs the frame loop, passes on
// typed commands and prints what the screen shows. The scenes are in MenuScene.cs and GameScene.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>What the editor's Button.onClick holds: the handler of a clickable object.</summary>
public class Clickable : MonoBehaviour {
    public Action<GameObject> onClick;
}

public static class Player {
    const float FrameSeconds = 0.02f;
    // The longest chain of waits in the scripts (Start: 1.7 s of hiding, then 1.5 s before the
    // categories take clicks) runs past 3 s, so each command is followed by 4 s of frames.
    const float SettleSeconds = 4f;
    static readonly string[] hiddenStates = { "hid", "not-visible", "shrink", "disappear", "fade-out", "transparent" };

    public static readonly List<string> reports = new List<string>();
    public static bool quit;

    static void Main() {
        Boot();
        Console.WriteLine(Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try {
                if (words.Length > 0 && words[0] == "click" && words.Length > 1) {
                    if (!Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1)) {
                        Console.WriteLine("no shown clickable " + string.Join(" ", words.Skip(1)));
                    }
                }
                else if (words.Length > 0 && words[0] == "escape") {
                    Escape();
                }
                else if (words.Length > 0) {
                    Console.WriteLine("commands: click NAME [N], escape, an empty line, quit");
                }
                Settle();
            }
            catch (Exception e) {
                Console.WriteLine("> error " + e);
            }
            if (!quit) {
                Console.WriteLine(Screen());
            }
        }
    }

    /// <summary>A fresh boot: the first scene's objects, one frame, then MenuScene, settled.</summary>
    public static void Boot() {
        StandIn.Reset();
        reports.Clear();
        quit = false;
        StandIn.onReport = line => {
            reports.Add(line);
            quit |= line == "quit";
            Console.WriteLine("> " + line);
        };
        StandIn.RegisterScene("MenuScene", MenuScene.Build);
        StandIn.RegisterScene("GameScene", GameScene.Build);
        new GameObject("GameDataManager").AddComponent<GameDataManager>();
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.MenuClickSound = SceneEditor.Clip("menu-click");
        soundManager.MenuLockedSound = SceneEditor.Clip("menu-locked");
        new GameObject("AdManager").AddComponent<AdManager>();
        StandIn.RunFrame(FrameSeconds);
        SceneManager.LoadScene("MenuScene");
        StandIn.RunFrame(FrameSeconds);
        Settle();
    }

    /// <summary>Runs frames for the given game time, 4 s unless told otherwise.</summary>
    public static void Settle(float seconds = SettleSeconds) {
        for (float t = 0; t < seconds && !quit; t += FrameSeconds) {
            StandIn.RunFrame(FrameSeconds);
        }
    }

    public static void Escape() {
        StandIn.PressKey(KeyCode.Escape);
    }

    /// <summary>Clicks the nth shown clickable named name; false when there is none.</summary>
    public static bool Click(string name, int n = 1) {
        List<KeyValuePair<string, GameObject>> shown = new List<KeyValuePair<string, GameObject>>();
        Walk(StandIn.Roots(), new List<string>(), shown);
        GameObject target = shown.Where(p => p.Key == name).Select(p => p.Value).ElementAtOrDefault(n - 1);
        if (target == null) {
            return false;
        }
        Button button = target.GetComponent<Button>();
        if (button == null || button.interactable) {
            target.GetComponent<Clickable>().onClick(target);
        }
        return true;
    }

    /// <summary>The active, shown objects in hierarchy order: clickables and texts.</summary>
    public static string Screen() {
        List<string> lines = new List<string>();
        Walk(StandIn.Roots(), lines, new List<KeyValuePair<string, GameObject>>());
        return string.Join(Environment.NewLine, lines);
    }

    static void Walk(IEnumerable<GameObject> objects, List<string> lines, List<KeyValuePair<string, GameObject>> shown) {
        foreach (GameObject go in objects) {
            Animator animator = go.GetComponent<Animator>();
            if (!go.activeSelf || (animator != null && animator.state != null && hiddenStates.Any(animator.state.Contains))) {
                continue;
            }
            string name = go.name.Replace("(Clone)", "");
            List<GameObject> children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();
            Text text = go.GetComponent<Text>();
            if (go.GetComponent<Clickable>() != null) {
                shown.Add(new KeyValuePair<string, GameObject>(name, go));
                GameObject labelObject = text != null ? go : children.FirstOrDefault(c => c.GetComponent<Text>() != null);
                Image image = go.GetComponent<Image>();
                string label = labelObject != null ? labelObject.GetComponent<Text>().text : "";
                if (image != null && image.sprite != null) {
                    label = (label + " [" + image.sprite.name + "]").Trim();
                }
                lines.Add("[" + name + " " + shown.Count(p => p.Key == name) + "] " + label);
                children.Remove(labelObject);
            }
            else if (text != null && text.text != "") {
                lines.Add(name + ": " + text.text);
            }
            Walk(children, lines, shown);
        }
    }
}
