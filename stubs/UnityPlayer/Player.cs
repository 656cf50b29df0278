// Stand-in for the Unity player: creates the scene's MainGameLogic object, runs frames, and reads typed lines:
//   tap <object name or path>     sends OnClick to the object, as NGUI's UICamera does; <name>#2 is the second
//                                 active object of that name in the screen's order; an object whose collider is
//                                 disabled gets no tap or press, as UICamera sends it none
//   type <object name> <text>     puts text into the object's UIInput
//   press <object>                presses and releases the object (OnPress true, then false), as UICamera does
//   drag <object> <onto object>   presses the object, drops it onto the other (OnDrop) and releases it
//   screen                        prints the active objects with their label texts
//   pause, resume                 the application goes to the background and back (OnApplicationPause)
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    public const float FrameTime = 1f / 30f;

    public static GameObject Boot()
    {
        GameObject root = new GameObject("MainGameLogic");
        root.AddComponent<MainGameLogic>();
        return root;
    }

    public static string Command(string line)
    {
        string[] parts = line.Trim().Split(' ', 3);
        GameObject target = parts.Length > 1 ? Find(parts[1]) : null;
        if (target != null && (parts[0] == "tap" || parts[0] == "press") && Array.Exists(target.GetComponents<Collider>(), c => !c.enabled))
            return "no " + parts[0] + ": the collider of " + parts[1] + " is disabled";
        switch (parts[0])
        {
            case "tap":
                if (target == null) return "no active object " + parts[1];
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return "";
            case "type":
                if (target == null || target.GetComponent<UIInput>() == null) return "no input " + (parts.Length > 1 ? parts[1] : "");
                target.GetComponent<UIInput>().text = parts.Length > 2 ? parts[2] : "";
                return "";
            case "press":
            case "drag":
                GameObject onto = parts[0] == "drag" && parts.Length > 2 ? Find(parts[2]) : null;
                if (target == null || parts[0] == "drag" && onto == null) return "no active object " + line.Substring(parts[0].Length).Trim();
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                if (onto != null) onto.SendMessage("OnDrop", target, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                return "";
            case "screen":
                return Screen();
            case "pause":
            case "resume":
                PlayerLoop.SendToAll("OnApplicationPause", parts[0] == "pause");
                return "";
            default:
                return "commands: tap <object>, type <object> <text>, press <object>, drag <object> <onto object>, screen, quit";
        }
    }

    // a name or path, or "<name or path>#n": the n-th active object that it names, in the screen's order
    static GameObject Find(string name)
    {
        string[] nth = name.Split('#');
        int n;
        if (nth.Length != 2 || !int.TryParse(nth[1], out n)) return GameObject.Find(name);
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in PlayerLoop.AllObjects())
            if (go.transform.parent == null) Collect(go.transform, "", nth[0], found);
        return n >= 1 && n <= found.Count ? found[n - 1] : null;
    }

    static void Collect(Transform t, string path, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf) return;
        path += "/" + t.name;
        if (path.EndsWith("/" + name.TrimStart('/')) && (!name.StartsWith("/") || path == name)) found.Add(t.gameObject);
        foreach (Transform c in t) Collect(c, path, name, found);
    }

    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in PlayerLoop.AllObjects())
            if (go.transform.parent == null) Print(sb, go.transform, 0);
        return sb.ToString();
    }

    static void Print(StringBuilder sb, Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(new string(' ', depth * 2)).Append(t.name);
        foreach (UILabel label in t.gameObject.GetComponents<UILabel>())
            if (!string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text).Append('"');
        sb.AppendLine();
        foreach (Transform c in t) Print(sb, c, depth + 1);
    }

    public static void Main()
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.Add("quit"); }) { IsBackground = true }.Start();
        App.GameFlags.PlayerManager.Ins.isTestMod = true;   // logs each state change
        Boot();
        while (!PlayerLoop.QuitRequested)
        {
            PlayerLoop.RunFrame(FrameTime);
            string line;
            while (lines.TryTake(out line))
            {
                if (line.Trim() == "quit") { PlayerLoop.SendToAll("OnApplicationQuit", null); return; }
                string answer = Command(line);
                if (answer != "") Console.WriteLine(answer);
            }
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }
}
