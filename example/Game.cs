// The player's input: starts the game and runs one typed command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStub;

namespace Example
{
    /// <summary>
    /// Parses one typed command line and drives the stubbed Unity objects with it: pressing and
    /// dragging UI objects, holding keys or the mouse button, sending messages, and printing a
    /// state dump. Start must run before Execute; it resets the engine on the data directory,
    /// registers the scenes and the message box, and queues scene 0. Execute splits the line into a
    /// command word, the raw remainder and space-separated arguments, then dispatches on the word.
    /// Parse and index errors become a "bad command" message so the input loop keeps going, and
    /// only "quit" returns false. The pointer helpers build their events from the current
    /// Input.mousePosition, and the input commands end with one Engine.Frame.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Invariant culture keeps "0.5" parsing and "3.14" printing the same on every machine
        /// locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>A fresh engine on dataDir, the scenes and the message box registered, scene 0 queued.</summary>
        public static void Start(string dataDir)
        {
            // The reset comes first so the registrations that follow land on the fresh engine, and
            // the load comes last so scene 0's builder is already registered.
            Engine.Reset(dataDir);
            Scenes.Register();
            // The name "UIMessage" is the key CommonTool.MessageBox loads the box by.
            Resources.Register("UIMessage", Scenes.UIMessagePrefab());
            SceneManager.LoadScene(0);
        }

        /// <summary>Runs one command line; false on quit.</summary>
        public static bool Execute(string line)
        {
            // Example: "drag  Player/UI/Map/Map  -40 " trims to cmd "drag", rest
            // "Player/UI/Map/Map  -40" and args ["Player/UI/Map/Map", "-40"]; RemoveEmptyEntries
            // drops the empty piece from the double space.
            line = line.Trim();
            // Blank lines do nothing and keep the loop running.
            if (line.Length == 0) return true;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (cmd)
                {
                    case "quit":
                        return false;
                    case "wait":
                        // A missing number throws IndexOutOfRangeException, and a non-number
                        // throws FormatException; the filter below reports both as a bad command.
                        Engine.Run(Num(args[0]));
                        break;
                    case "click":
                        // The whole remainder is the path, so names with spaces such as "Road (1)"
                        // can be clicked.
                        Click(rest);
                        break;
                    case "drag":
                        // The path is everything before the last space and dy is the last token:
                        // "drag Bag/Item 12.5" gives path "Bag/Item" and dy 12.5. With no space,
                        // LastIndexOf is -1 and Substring throws ArgumentOutOfRangeException,
                        // which is an ArgumentException and is reported as a bad command.
                        Drag(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), Num(args[args.Length - 1]));
                        break;
                    case "key":
                        Key(args[0], Num(args[1]));
                        break;
                    case "mouse":
                        Mouse(Num(args[0]), Num(args[1]), Num(args[2]));
                        break;
                    case "send":
                        Send(rest);
                        break;
                    case "show":
                        Show();
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Only format, index and argument errors (including the null and out-of-range
                // subclasses) are reported here; any other exception from a command propagates out
                // of Execute.
                Console.WriteLine("bad command: " + line);
            }
            return true;
        }

        /// <summary>
        /// NumberStyles.Float has no thousands separator, so "1,5" throws FormatException instead
        /// of reading as 15.
        /// </summary>
        static float Num(string s) => float.Parse(s, NumberStyles.Float, Inv);

        static GameObject Find(string path)
        {
            // A missing path prints a note and yields null; every caller returns early on null.
            var go = Engine.FindPath(path);
            if (go == null) Console.WriteLine("no object: " + path);
            return go;
        }

        /// <summary>The object to press, or null when it is missing or not shown.</summary>
        static GameObject Shown(string path)
        {
            var go = Find(path);
            // activeInHierarchy is false when the object or any ancestor is inactive, so a button
            // on a hidden panel such as Player/UI/Bag cannot be pressed until the panel is shown.
            if (go != null && !go.activeInHierarchy) { Console.WriteLine("not shown: " + path); return null; }
            return go;
        }

        // ---------- pointer ----------

        /// <summary>The object itself or its nearest parent with a pointer handler.</summary>
        static GameObject PointerTarget(GameObject go)
        {
            // Walks from the object up through its parents and stops at the first one carrying
            // either handler; with none, the result is null and Pointer ignores it.
            for (var t = go.transform; t != null; t = t.parent)
                if (t.GetComponent<IPointerDownHandler>() != null || t.GetComponent<IPointerUpHandler>() != null)
                    return t.gameObject;
            return null;
        }

        static void Pointer(GameObject target, bool down)
        {
            if (target == null) return;
            var data = new PointerEventData(EventSystem.current);
            // Press and current positions are both the current mouse position, so a drag's events
            // carry no movement; Drag moves the object itself instead.
            data.position = Input.mousePosition;
            data.pressPosition = Input.mousePosition;
            // A throwing handler is logged, not rethrown, so Click still invokes onClick and
            // advances a frame.
            try
            {
                // The target may carry only one of the two handlers; the null-conditional call
                // skips the missing one.
                if (down) target.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
                else target.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Click(string path)
        {
            var go = Shown(path);
            if (go == null) return;
            var target = PointerTarget(go);
            Pointer(target, true);
            Pointer(target, false);
            // onClick is taken from the named object itself, not from the pointer target found on
            // its parents.
            go.GetComponent<Button>()?.onClick.Invoke();
            // The frame runs after the down, up and onClick calls.
            Engine.Frame();
        }

        static void Drag(string path, float dy)
        {
            var go = Shown(path);
            if (go == null) return;
            var target = PointerTarget(go);
            Pointer(target, true);
            var p = go.transform.localPosition;
            // Only local y moves: localPosition (0, -650, 0) with dy 100 becomes (0, -550, 0),
            // between the down and up events.
            go.transform.localPosition = new Vector3(p.x, p.y + dy, p.z);
            Pointer(target, false);
            Engine.Frame();
        }

        // ---------- keys, mouse, messages ----------

        static void Key(string name, float seconds)
        {
            KeyCode key;
            // Parsing ignores case, so "space" and "Space" both name KeyCode.Space.
            if (!Enum.TryParse(name, true, out key)) { Console.WriteLine("unknown key: " + name); return; }
            Input.SetKey(key, true);
            // The key stays down for the whole run and is released afterwards, followed by one
            // more frame.
            Engine.Run(seconds);
            Input.SetKey(key, false);
            Engine.Frame();
        }

        static void Mouse(float x, float y, float seconds)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            // Button 0 is the left button, held at the position just set for the given seconds.
            Input.SetMouseButton(0, true);
            Engine.Run(seconds);
            Input.SetMouseButton(0, false);
            Engine.Frame();
        }

        /// <summary>send PATH METHOD [ARG]: ARG is an int, else a float, else text (the rest of the line).</summary>
        static void Send(string rest)
        {
            // A count of 3 keeps the third part whole: "send Player Say hello world" gives method
            // "Say" and arg "hello world". The path itself cannot contain spaces here; a missing
            // path or method throws IndexOutOfRangeException, reported as a bad command.
            var parts = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var go = Find(parts[0]);
            if (go == null) return;
            object arg = null;
            if (parts.Length > 2)
            {
                int i; float f;
                // Int is tried before float, so "3" arrives as an int and "3.0" as a float.
                if (int.TryParse(parts[2], NumberStyles.Integer, Inv, out i)) arg = i;
                else if (float.TryParse(parts[2], NumberStyles.Float, Inv, out f)) arg = f;
                else arg = parts[2];
            }
            // Without a third part, the message is sent with a null argument.
            go.SendMessage(parts[1], arg);
        }

        // ---------- show ----------

        static void Line(string label, Func<string> value)
        {
            // The value runs lazily inside the try, so any throw, such as from a missing Player,
            // prints "-" instead of stopping the dump.
            string v;
            try { v = value(); }
            catch (Exception) { v = null; }
            Console.WriteLine(label + ": " + (v ?? "-"));
        }

        /// <summary>
        /// Up to two decimals with no trailing zeros: 3.14159 gives "3.14", 2 gives "2" and 0.5
        /// gives "0.5".
        /// </summary>
        static string N(float f) => f.ToString("0.##", Inv);

        /// <summary>WorldTimer.WorldDate is internal to the game's assembly, so it is read by reflection.</summary>
        static string Date()
        {
            if (!WorldTimer.Instance) return null;
            // WorldDate is looked up as a static field, public or not; its parts are read as
            // public fields named month, day, hour, minute and second. A part that is not an int
            // throws InvalidCastException, and Line then prints "-".
            var d = typeof(WorldTimer).GetField("WorldDate", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            Func<string, int> f = n => (int)d.GetType().GetField(n).GetValue(d);
            // Example: month 3, day 7, 9:05:00 prints "3/7 09:05:00"; only the time parts are
            // zero-padded.
            return f("month") + "/" + f("day") + " " + f("hour").ToString("00") + ":" + f("minute").ToString("00") + ":" + f("second").ToString("00");
        }

        /// <summary>
        /// Recurses to the root: Text under UI under Player gives "Player/UI/Text".
        /// </summary>
        static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        static void Show()
        {
            var go = Engine.FindPath("Player");
            // p stays null without a Player; each player line below then throws inside Line and
            // prints "-".
            Player p = go == null ? null : go.GetComponent<Player>();

            Line("scene", () => SceneManager.GetActiveScene().name);
            Line("date", Date);
            Line("GameSpeed", () => N(WorldTimer.GameSpeed));
            Line("timeScale", () => N(Time.timeScale));
            Line("weather", () => GameWeather.Instance ? GameWeather.Instance.GetCurWeatherName() : null);
            // Reports the Rain object's own active flag, not whether its parents are active; with
            // no Rain object the line prints "-".
            Line("rain", () => { var r = Engine.FindPath("Main Camera/Rain"); return r == null ? null : (r.activeSelf ? "on" : "off"); });
            Line("player x", () => N(p.transform.position.x));
            Line("money", () => p.IntMoney.ToString(Inv));
            Line("vitality", () => N(p.FloatVitality) + "/" + N(p.VitalityMax));
            Line("spirit", () => N(p.FloatSpirit) + "/" + N(p.SpiritMax));
            Line("chinese", () => N(p.floatChinese));
            Line("math", () => N(p.floatMath));
            Line("english", () => N(p.floatEnglish));
            Line("othersub", () => N(p.OtherSub));
            Line("intelligence", () => N(p.FloatIntelligence));
            Line("skillpoints", () => p.intSkillPoints.ToString(Inv));

            var audio = Engine.FindPath("Audio");
            if (audio != null)
                for (int i = 0; i < audio.transform.childCount; i++)
                {
                    var s = audio.transform.GetChild(i).GetComponent<AudioSource>();
                    if (s != null)
                        Console.WriteLine("audio: " + s.name + " playing " + s.isPlaying + " loop " + s.loop + " volume " + N(s.volume));
                }

            foreach (var root in Engine.Roots())
                foreach (var t in root.GetComponentsInChildren<Text>())
                    if (t.enabled) Console.WriteLine("text: " + PathOf(t.transform) + " = " + t.text.Replace("\n", "\\n"));
        }
    }
}
