/*
 * Drives the engine from text commands, one line at a time. Start sets the platform (with a
 * 720×1280 screen at 320 dpi for Android), hands Engine the scene builder, loads sceneHome and
 * runs one frame so its behaviours get Start. Run splits a line into a command word and its
 * argument; click, press, key and wait advance the game through Engine.Frame, while pause, resume
 * and show act on the current scene without running a frame. Each and Walk visit active objects
 * depth-first from Engine.Roots, and PathOf builds the slash path that GameObject.Find accepts.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the engine stand-in's frames and takes the host's commands: click PATH, press PATH
/// (what NGUI's camera sends to the object at PATH), key NAME (a KeyCode held for one frame),
/// wait SECONDS, pause, resume (OnApplicationPause to every object) and show (every active
/// UILabel's path and text).
/// </summary>
public static class Host
{
    public static void Start(RuntimePlatform platform)
    {
        Application.platform = platform;
        if (platform == RuntimePlatform.Android)
        {
            Screen.width = 720;
            Screen.height = 1280;
            Screen.dpi = 320f;
            Screen.currentResolution = new Resolution { width = 720, height = 1280 };
        }
        Engine.BuildScene = Scenes.Build;
        Engine.LoadLevel("sceneHome");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // The limit of 2 keeps spaces inside the path: "click A B/C" gives command "click" and
        // argument "A B/C". A blank line leaves an empty command, which does nothing.
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
            case "press":
                GameObject target = GameObject.Find(arg);
                if (target == null)
                {
                    Engine.Out.WriteLine("nothing active at " + arg);
                    return;
                }
                // Press and release both go out before the single frame runs, so a press never
                // leaves anything held down across frames.
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                if (words[0] == "click") target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                Engine.Frame();
                break;
            case "key":
                // Case is ignored in the key name, and an unknown name throws. The key is held for
                // exactly one frame and then released.
                Engine.Keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Frame();
                Engine.Keys.Clear();
                break;
            case "wait":
                // Each second is 60 frames, rounded: "wait 0.5" runs 30 frames, and zero or a
                // negative time runs none.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60f); i > 0; i--) Engine.Frame();
                break;
            case "pause":
            case "resume":
                Each(go => go.SendMessage("OnApplicationPause", words[0] == "pause", SendMessageOptions.DontRequireReceiver));
                break;
            case "show":
                Each(go =>
                {
                    UILabel label = go.GetComponent<UILabel>();
                    if (label != null && label.enabled) Engine.Out.WriteLine(PathOf(go.transform) + ": " + label.text);
                });
                break;
            case "":
                break;
            default:
                Engine.Out.WriteLine("commands: click PATH, press PATH, key NAME, wait SECONDS, pause, resume, show");
                break;
        }
    }

    static void Each(Action<GameObject> visit)
    {
        foreach (GameObject root in Engine.Roots) Walk(root.transform, visit);
    }

    static void Walk(Transform t, Action<GameObject> visit)
    {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!t.gameObject.activeSelf) return;
        visit(t.gameObject);
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), visit);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
