/*
 * Drives the game from typed commands in place of a touch screen and a real clock. Setup prepares
 * the data folder, registers the scenes and starts scene 0. After that, each Execute call parses
 * one line and acts on the live objects. Wait advances the engine one frame at a time and, before
 * every frame, plays the Player's clip events through Clips. Objects are named by slash paths that
 * Resolve turns into active GameObjects, with "#n" picking among siblings of one name. The slice
 * timer and the last answered Animator are static, so they persist across commands and scene
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of a run: the data folder, the frames, the slicing clip's event and the typed
/// commands that stand in for the touch screen.
/// </summary>
public static class Host
{
    // The slicing clip calls Player.ActivateKnife this often while the "Slice" bool is on.
    const float SliceEvent = 0.25f;
    /// <summary>
    /// Starts at the full interval, so the first frame with "Slice" on fires at once: 0.25 + 0.02 =
    /// 0.27 fires and leaves 0.02. Twelve more frames then reach 0.26, which fires again and leaves
    /// 0.01.
    /// </summary>
    static float sliceTimer = SliceEvent;
    // The Animator whose "Finish" trigger the finish clip has answered.
    static Animator finished;

    /// <summary>
    /// Points the game at its data folder (track file and PlayerPrefs), builds the assets and
    /// starts the Loading scene.
    /// </summary>
    public static void Setup(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        string track = Path.Combine(dataFolder, "mytxt.txt");
        // An existing track file is left as it is, so edits in the data folder survive later runs;
        // only a missing one is copied from beside the program.
        if (!File.Exists(track))
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "mytxt.txt"), track);
        }
        Application.dataPath = dataFolder;
        PlayerPrefs.FilePath = Path.Combine(dataFolder, "prefs.txt");
        // Scenes are registered before Start(0) is given index 0, the Loading scene.
        Scenes.Register();
        Engine.Start(0);
    }

    /// <summary>
    /// Runs one command; returns false once the game has quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // Splits at the first space only, so the argument keeps its own spaces. "click
        // UI/Menu/Musical" gives "click" and "UI/Menu/Musical", and a blank line gives the empty
        // command, which does nothing.
        string[] parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "":
                break;
            case "wait":
                // Parsed with the invariant culture, so "1.5" reads the same in every locale; text
                // that is not a number makes Parse throw.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "down":
                // The play area's two pointer-down entries.
                var player = UnityEngine.Object.FindObjectOfType<Player>();
                player.KnifeDown();
                player.KnifeDownVib();
                break;
            case "up":
                UnityEngine.Object.FindObjectOfType<Player>().KnifeUp();
                Input.SetMouseButtonUp(0);
                break;
            case "key":
                // Key names match ignoring case, so "escape" finds KeyCode.Escape; one frame of
                // 0.02 s is then run with the key down.
                Input.SetKeyDown(Enum.Parse<KeyCode>(arg, true));
                Wait(0.02f);
                break;
            case "click":
                Click(arg);
                break;
            case "drag":
                Drag(arg);
                break;
            case "focus":
                Engine.Broadcast("OnApplicationFocus", arg == "on");
                break;
            case "show":
                if (arg == "")
                {
                    foreach (var root in Engine.Roots) Show(root, 0);
                }
                else
                {
                    var target = Find(arg);
                    if (target != null) Show(target, 0);
                }
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
        // Checked after every command, so a quit, or a frame during a wait that ends the game,
        // stops the caller's read loop.
        return !Engine.HasQuit;
    }

    public static void Wait(float seconds)
    {
        // Each frame counts as 0.02 seconds, the same step Clips adds to the slice timer: "wait 1"
        // runs 50 frames and "wait 0.5" runs 25.
        int frames = (int)Math.Round(seconds / 0.02f);
        for (int i = 0; i < frames && !Engine.HasQuit; i++)
        {
            Clips();
            Engine.Step();
        }
    }

    // The Player's clip events: the finish clip's FinishShake, once, and the slicing clip's ActivateKnife.
    static void Clips()
    {
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        var anim = player != null ? player.GetComponent<Animator>() : null;
        // Comparing with the remembered Animator makes FinishShake run once per Animator. Without
        // it, FinishShake would repeat every frame while LastTrigger still reads "Finish"; a
        // reloaded scene's new Player has a new Animator and so gets its own shake.
        if (anim != null && anim.LastTrigger == "Finish" && anim != finished)
        {
            finished = anim;
            player.FinishShake();
        }
        // With no Player, no Animator, a disabled one or "Slice" off, the timer goes back to full,
        // so the next slicing starts with an immediate ActivateKnife.
        if (anim == null || !anim.enabled || !anim.GetBool("Slice"))
        {
            sliceTimer = SliceEvent;
            return;
        }
        sliceTimer += 0.02f;
        if (sliceTimer >= SliceEvent)
        {
            sliceTimer -= SliceEvent;
            player.ActivateKnife();
        }
    }

    /// <summary>
    /// Finds an active object by path; "NAME#n" picks the n-th active child of that name.
    /// </summary>
    public static GameObject Find(string path)
    {
        var found = Resolve(path);
        if (found == null) Console.WriteLine("no active object at " + path);
        return found;
    }

    static GameObject Resolve(string path)
    {
        int hash = path.IndexOf('#');
        if (hash < 0) return GameObject.Find(path);

        // For "UI/Panels/Level Failed#1/Restart", start marks the slash before the name and end
        // the slash after the number. That gives name "Level Failed" and count 1; the parent is
        // looked up at "UI/Panels", and "Restart" is then found under the chosen child.
        int start = path.LastIndexOf('/', hash);
        int end = path.IndexOf('/', hash);
        string name = path.Substring(start + 1, hash - start - 1);
        int count = int.Parse(end < 0 ? path.Substring(hash + 1) : path.Substring(hash + 1, end - hash - 1));
        // A "#" segment needs a parent path: "Settings#2" has no slash before it, so parent is
        // null and the loop is skipped, returning null.
        var parent = start < 0 ? null : GameObject.Find(path.Substring(0, start));
        for (int i = 0; parent != null && i < parent.transform.childCount; i++)
        {
            var child = parent.transform.GetChild(i);
            // Only active children with the exact name count down. A count of 0 or less never
            // reaches 0 and ends in null.
            if (child.gameObject.activeInHierarchy && child.name == name && --count == 0)
            {
                var rest = end < 0 ? child : child.Find(path.Substring(end + 1));
                return rest != null && rest.gameObject.activeInHierarchy ? rest.gameObject : null;
            }
        }
        return null;
    }

    static void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button != null && button.interactable)
        {
            button.onClick.Invoke();
        }
        else if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        else
        {
            Console.WriteLine(path + " takes no click");
        }
    }

    // FROM and TO may hold spaces: the split is the one where both paths name an object.
    static void Drag(string arg)
    {
        // Tries each space from left to right and takes the first split where both halves resolve.
        // For "A B C", "A" with "B C" is tried before "A B" with "C". Since arg is trimmed, index
        // 0 is never a space.
        for (int i = arg.IndexOf(' '); i > 0; i = arg.IndexOf(' ', i + 1))
        {
            var from = Resolve(arg.Substring(0, i));
            var to = Resolve(arg.Substring(i + 1));
            if (from == null || to == null) continue;

            var data = new PointerEventData(null) { pointerDrag = from, position = to.transform.position };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = to };
            from.GetComponent<IDragHandler>()?.OnDrag(data);
            // The drop goes once to the nearest IDropHandler on the target or its ancestors. Drag
            // and end-drag go only to handlers on the dragged object itself.
            for (var t = to.transform; t != null; t = t.parent)
            {
                var drop = t.GetComponent<IDropHandler>();
                if (drop != null)
                {
                    drop.OnDrop(data);
                    break;
                }
            }
            if (from != null) from.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
            return;
        }
        Console.WriteLine("drag needs two active objects: " + arg);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        var info = new List<string>();
        var text = go.GetComponent<Text>();
        if (text != null) info.Add("\"" + text.text + "\"");
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) info.Add("sprite " + image.sprite.name);
        // Fill is printed only below 1, with two decimals, such as "fill 0.40".
        if (image != null && image.fillAmount < 1) info.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable) info.Add("not interactable");
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) info.Add(toggle.isOn ? "on" : "off");
        // What the screen would show of the track: where each body is.
        if (go.GetComponent<Collider>() != null || go.GetComponent<Rigidbody>() != null)
            info.Add("z " + go.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture));
        var animator = go.GetComponent<Animator>();
        if (animator != null && animator.State != "") info.Add(animator.State);
        Console.WriteLine(new string(' ', depth * 2) + go.name + (info.Count > 0 ? "  " + string.Join(", ", info) : ""));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
