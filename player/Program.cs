// 控制台播放器: 做 Unity 的那一份工作. 建 Loading 与 Game 场景及脚本载入的预制体, 跑帧循环,
// 把输入的命令变成点按, 拖动与接触. 每行一个命令, 见 README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Say writes through this public field, so assigning another TextWriter captures all player
    /// messages.
    /// </summary>
    public static TextWriter output = Console.Out;

    // 登记场景与预制体, 进入 Loading 场景
    public static void Boot()
    {
        // Scenes, prefabs and windows are all registered before LoadScene, then one frame runs so
        // the Loading scene's scripts get their first frame.
        Scenes.Register();
        Items.Register();
        Windows.Register();
        SceneManager.LoadScene("Loading");
        Frame();
    }

    public static void Frame() { Engine.Frame(); }
    public static void Wait(float seconds)
    {
        // The delay is rounded to whole frames, with at least one. If Time.step were 0.02, "wait
        // 2.5" would run 125 frames and "wait 0" would run 1.
        int n = Math.Max(1, (int)Math.Round(seconds / Time.step));
        for (int i = 0; i < n; i++) Frame();
    }

    static void Say(string s) { output.WriteLine(s); }

    // 执行一行命令; quit 时返回 false. 脚本的异常写进日志, 播放器继续
    public static bool Run(string line)
    {
        try
        {
            // Run returns false only when a line is quit. A thrown exception is logged as the line
            // plus the error and counts as "keep going".
            return Execute(line);
        }
        catch (Exception e)
        {
            Debug.LogError(line + ": " + e);
            return true;
        }
    }

    static bool Execute(string line)
    {
        // Runs of spaces are collapsed. A blank line or one starting with # does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        GameObject go = null;
        // These five commands need a target object. The checks go in order: path given, path
        // found, scale not zero (hit is exempt), not masked (hit and type are exempt). Each
        // failure prints a message and skips the command.
        if (new[] { "tap", "click", "drag", "hit", "type" }.Contains(w[0]))
        {
            if (w.Length < 2) { Say("少了路径: " + line); return true; }
            go = Kit.Find(w[1]);
            if (go == null) { Say("找不到 " + w[1]); return true; }
            // 缩成 0 的物体点不到, 如同 Unity 的射线检测
            if (go.transform.lossyScale.x == 0 && w[0] != "hit") { Say(w[1] + " 现在点不到"); return true; }
            // 按在物体画着的地方: 别的画布 (如新手引导的 CanvasMask) 上的射线过滤报命中时, 按到的是遮罩
            if (w[0] != "hit" && w[0] != "type" && Masked(go)) { Say(w[1] + " 被遮住"); return true; }
        }
        switch (w[0])
        {
            case "wait":
                // The default is 1 second. The invariant culture makes "0.5" parse the same on any
                // locale, and a bad number throws, which Run catches.
                Wait(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1);
                break;
            case "tap":
                if (w.Length < 3) { Say("用法: tap PATH METHOD [ARG]"); break; }
                // 方法挂在父物体脚本上的按钮: 交给最近一个有这个方法的物体, 如同按钮事件连到的脚本
                string arg = w.Length > 3 ? string.Join(" ", w.Skip(3)) : null;
                GameObject own = go;
                // The climb stops at the first object with a Behaviour that Engine.Has reports for
                // this method and arg. If none matches, the climb ends at the root and the message
                // is sent there anyway.
                while (own.transform.parent != null && !own.GetComponents<Behaviour>().Any(b => Engine.Has(b, w[2], arg)))
                    own = own.transform.parent.gameObject;
                own.SendMessage(w[2], arg);
                Frame();
                break;
            case "click":
                // Every IPointerClickHandler on the target is called with a pointer at the
                // target's position, then one frame runs.
                foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(Pointer(go));
                Frame();
                break;
            case "drag":
                GameObject to = w.Length > 2 ? Kit.Find(w[2]) : null;
                if (to == null) { Say("找不到 " + (w.Length > 2 ? w[2] : "目标")); break; }
                // Begin-drag is sent at the source; drag and end-drag are sent with the pointer at
                // the target. A frame follows each phase, so a drag takes three frames.
                foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(Pointer(go));
                Frame();
                foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(Pointer(to));
                Frame();
                foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(Pointer(to));
                Frame();
                break;
            case "hit":
                GameObject other = w.Length > 2 ? Kit.Find(w[2]) : null;
                if (other == null) { Say("找不到 " + (w.Length > 2 ? w[2] : "另一物体")); break; }
                Contact(go, other);
                break;
            case "type":
                InputField input = go.GetComponent<InputField>();
                if (input == null) { Say(w[1] + " 不是输入框"); break; }
                // The text is the words after the path, rejoined and possibly empty. onEndEdit is
                // then fired as if editing had ended.
                input.text = string.Join(" ", w.Skip(2));
                input.onEndEdit.Invoke(input.text);
                Frame();
                break;
            case "look":
                Look(w.Length > 1 ? w[1] : null);
                break;
            case "pause":
            case "resume":
                // The argument is true for pause and false for resume.
                Engine.Broadcast("OnApplicationPause", w[0] == "pause");
                Frame();
                break;
            case "quit":
                Engine.Broadcast("OnApplicationQuit");
                // OnApplicationQuit is broadcast before PlayerPrefs are saved, so values written
                // by quit handlers are included.
                PlayerPrefs.Save();
                return false;
            default:
                Say("不认识的命令: " + w[0]);
                break;
        }
        return true;
    }

    static bool Masked(GameObject go)
    {
        // Only objects outside the target's root hierarchy can mask it. Any enabled
        // ICanvasRaycastFilter on an active object there that accepts the target's position blocks
        // the tap.
        return Engine.All.Where(g => g.activeInHierarchy && g.transform.root != go.transform.root).SelectMany(g => g.GetComponents<Behaviour>())
            .Any(b => b.enabled && b is ICanvasRaycastFilter f && f.IsRaycastLocationValid(go.transform.position, null));
    }

    static PointerEventData Pointer(GameObject at)
    {
        // The pointer has no event system, and its position is the target's transform position.
        return new PointerEventData(null) { position = at.transform.position };
    }

    // 一次接触: 有一方是触发器则 OnTrigger, 否则 OnCollision; 先进入, 下一帧离开
    public static void Contact(GameObject a, GameObject b)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        if (ca == null || cb == null) { Say("没有碰撞体: " + (ca == null ? a.name : b.name)); return; }
        // If either collider is a trigger, both sides get OnTrigger messages; otherwise both get
        // OnCollision.
        bool trigger = ca.isTrigger || cb.isTrigger;
        foreach (string phase in new[] { "Enter2D", "Exit2D" })
        {
            // If either object was destroyed by an Enter handler, the Exit phase is skipped.
            if (!a || !b) break;
            if (trigger)
            {
                a.SendMessage("OnTrigger" + phase, cb);
                b.SendMessage("OnTrigger" + phase, ca);
            }
            else
            {
                // Each side's Collision2D names the other collider as collider and its own as
                // otherCollider.
                a.SendMessage("OnCollision" + phase, new Collision2D { collider = cb, otherCollider = ca });
                b.SendMessage("OnCollision" + phase, new Collision2D { collider = ca, otherCollider = cb });
            }
            // One frame runs after each phase, so a full contact takes two frames.
            Frame();
        }
    }

    // 画面: 每个激活的文字及其路径
    public static void Look(string path)
    {
        // With no path, every active top-level object is listed; with a path, only the found
        // object's subtree is listed.
        IEnumerable<GameObject> roots = Engine.All.Where(g => g.transform.parent == null && g.activeInHierarchy);
        if (path != null)
        {
            GameObject go = Kit.Find(path);
            if (go == null) { Say("找不到 " + path); return; }
            roots = new[] { go };
        }
        foreach (GameObject root in roots)
            foreach (Text t in root.GetComponentsInChildren<Text>())
                if (t.enabled && t.text != "") Say(Kit.PathOf(t.transform) + ": " + t.text.Replace("\n", " / "));
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // If GAME_LOG is unset, Debug output is appended line by line to player.log under
        // persistentDataPath. If it is set, the logger is left as it is.
        if (Environment.GetEnvironmentVariable("GAME_LOG") == null)
        {
            string log = Path.Combine(Application.persistentDataPath, "player.log");
            Debug.logger = s => File.AppendAllText(log, s + Environment.NewLine);
        }
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line)) return;
        }
        // At end of input a quit is run, so quit handlers and the PlayerPrefs save still happen.
        Run("quit");
    }
}
