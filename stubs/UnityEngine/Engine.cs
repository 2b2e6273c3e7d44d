// Stand-in for the Unity engine's player loop (Unity is a host and is not rebuilt): the frame loop that a host
// (example/ or a test) calls, with Start, Update, coroutines, InvokeRepeating and one OnGUI pass per frame, the
// queue of taps, typing and keys, and the console that prints each screen and takes commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour owner, Coroutine co, Stack<IEnumerator> stack, object wait)> coroutines =
            new List<(MonoBehaviour, Coroutine, Stack<IEnumerator>, object)>();
        static readonly List<(MonoBehaviour owner, MethodInfo m, float next, float rate)> invokes =
            new List<(MonoBehaviour, MethodInfo, float, float)>();
        static readonly Queue<Action> mainThread = new Queue<Action>();
        static readonly Queue<Action> input = new Queue<Action>();

        public static bool quit;
        public static TextWriter output = Console.Out;

        /// <summary>What the last GUI pass drew, in order.</summary>
        public static List<GUIItem> LastScreen = new List<GUIItem>();

        internal static void Print(string s) { output.WriteLine(s); }

        /// <summary>Runs an action on the frame loop's thread at the start of the next frame.</summary>
        public static void Post(Action a) { lock (mainThread) mainThread.Enqueue(a); }

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            lock (mainThread) mainThread.Clear();
            input.Clear();
            LastScreen = new List<GUIItem>();
            GUI.tap = null;
            GUI.typed = null;
            GUI.focus = null;
            GUI.scrollBy = 0;
            GUI.scrollAt = null;
            Input.keysUp.Clear();
            Application.openedURLs.Clear();
            Input.location.Stop();
            Device.locationEnabled = true;
            Device.latitude = Device.longitude = 0;
            Device.wifiBSSID = Device.wifiSSID = Device.wifiMac = "";
            quit = false;
        }

        public static void Click(float x, float y) { input.Enqueue(() => { GUI.tap = new Vector2(x, y); GUI.tapUsed = false; }); }
        public static void Type(string text) { input.Enqueue(() => GUI.typed = text); }
        public static void Key(KeyCode k) { input.Enqueue(() => Input.keysUp.Add(k)); }
        public static void Scroll(float x, float y, float dy) { input.Enqueue(() => { GUI.scrollAt = new Vector2(x, y); GUI.scrollBy = dy; }); }
        public static void AdvanceTime(float seconds) { Time.skipped += seconds; }

        /// <summary>Taps the centre of the first button or field of the last pass whose text is the caption.</summary>
        public static bool ClickText(string caption)
        {
            GUIItem it = LastScreen.FirstOrDefault(i => i.kind != "label" && i.kind != "texture" && i.text == caption);
            if (it == null) return false;
            Click(it.rect.x + it.rect.width / 2, it.rect.y + it.rect.height / 2);
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine };
            Stack<IEnumerator> st = new Stack<IEnumerator>();
            st.Push(routine);
            // As in the engine, the routine runs at once up to its first yield.
            object wait = Step(st, co);
            if (!co.done) coroutines.Add((owner, co, st, wait));
            return co;
        }

        static object Step(Stack<IEnumerator> st, Coroutine co)
        {
            while (st.Count > 0)
            {
                IEnumerator e = st.Peek();
                if (!e.MoveNext()) { st.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { st.Push(inner); continue; }
                return y;
            }
            co.done = true;
            return null;
        }

        static bool Waiting(object wait)
        {
            if (wait is WWW w) return !w.isDone;
            if (wait is Coroutine c) return !c.done;
            return false;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            MethodInfo m = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) invokes.Add((owner, m, Time.realtimeSinceStartup + time, rate));
        }

        static void RunCoroutines(bool endOfFrame)
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                var c = coroutines[i];
                if ((c.wait is WaitForEndOfFrame) != endOfFrame || Waiting(c.wait)) continue;
                object w = Step(c.stack, c.co);
                coroutines[i] = (c.owner, c.co, c.stack, w);
            }
            coroutines.RemoveAll(c => c.co.done);
        }

        /// <summary>One frame: queued input, Start for new behaviours, Update, invokes, coroutines, one GUI pass.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.lastFrame = Time.frameStart;
            // Frame time follows the real clock plus any AdvanceTime skip, with no time scale and
            // no cap, so after a skip deltaTime covers the whole jump; Unity's Time.deltaTime is
            // scaled by timeScale and capped by maximumDeltaTime.
            Time.frameStart = Time.realtimeSinceStartup;
            if (Time.frameCount == 1) Time.lastFrame = Time.frameStart;
            Input.keysUp.Clear();
            GUI.tap = null;
            Input.touchCount = 0;
            if (input.Count > 0) input.Dequeue()();
            if (GUI.tap.HasValue)
            {
                Input.touchCount = 1;
                Input.mousePosition = new Vector3(GUI.tap.Value.x, Screen.height - GUI.tap.Value.y, 0);
            }
            for (;;)
            {
                Action a;
                lock (mainThread) { if (mainThread.Count == 0) break; a = mainThread.Dequeue(); }
                a();
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.enabled) { b.started = true; b.Send("Start"); }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.enabled) b.Send("Update");
            for (int i = 0; i < invokes.Count; i++)
            {
                var v = invokes[i];
                if (Time.realtimeSinceStartup < v.next) continue;
                // Repeats here are timed by the real clock plus skipped time, not by scaled game
                // time as in Unity, so a zero timeScale would not pause them.
                invokes[i] = (v.owner, v.m, v.next + Math.Max(v.rate, 0.001f), v.rate);
                v.m.Invoke(v.owner, null);
            }
            RunCoroutines(false);
            // On a frame with a tap, OnGUI runs twice: first as a probe that records the controls
            // under the tap, with the last one hit taken as the target, and then to draw. Unity
            // instead calls OnGUI once for each event, such as Layout, Repaint and each mouse
            // event.
            if (GUI.tap.HasValue)
            {
                GUI.probe = true;
                GUI.hits.Clear();
                GuiPass();
                GUI.probe = false;
                GUI.target = GUI.hits.Count > 0 ? GUI.hits[GUI.hits.Count - 1] : ((int, Rect)?)null;
            }
            GuiPass();
            GUI.target = null;
            // A tap that no control took takes the keyboard focus away, as in the engine.
            if (GUI.tap.HasValue && !GUI.tapUsed) GUI.focus = null;
            LastScreen = GUI.drawn;
            RunCoroutines(true);
        }

        static void GuiPass()
        {
            GUI.drawn = new List<GUIItem>();
            GUI.tapUsed = false;
            GUI.ordinal = 0;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.enabled) continue;
                GUI.BeginCall();
                b.Send("OnGUI");
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !quit; i++) Frame();
        }

        /// <summary>Runs frames (about 100 a second) until the condition holds or the time is up.</summary>
        public static bool RunUntil(Func<bool> cond, float seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!quit)
            {
                Frame();
                if (cond()) return true;
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(10);
            }
            return cond();
        }

        static string Describe(List<GUIItem> screen, bool all)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int n = 0;
            foreach (GUIItem it in screen)
            {
                n++;
                if (!all && (it.kind == "texture" || it.kind == "line" || (it.kind == "label" && it.text.Trim().Length == 0))) continue;
                // A label under a button of the same place and text is that button's caption.
                if (!all && it.kind == "label" && screen.Exists(b => b.kind == "button" && b.rect == it.rect && b.text == it.text)) continue;
                string text = it.text;
                // A picture button without a caption shows the name of its picture.
                GUIItem pic = text.Length == 0 ? screen.Find(t => t.kind == "texture" && t.rect == it.rect) : null;
                if (pic != null) text = "<" + pic.text + ">";
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "#{0,-3} {1,-8} [{2,4:0},{3,5:0},{4,4:0},{5,4:0}] {6}",
                    n, it.kind, it.rect.x, it.rect.y, it.rect.width, it.rect.height, text.Replace("\n", "\\n")));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The console host: runs frames, prints the screen whenever it changes, and takes one command a line:
        /// click X Y | click #N | type TEXT | key NAME | scroll X Y DY | gps LAT LON | gpsoff | wifi BSSID [SSID] |
        /// wait N | screen [all] | quit.
        /// </summary>
        public static void RunConsole(TextReader commands, TextWriter outw)
        {
            output = outw;
            Queue<string> lines = new Queue<string>();
            Thread reader = new Thread(() =>
            {
                string l;
                while ((l = commands.ReadLine()) != null) lock (lines) lines.Enqueue(l);
                lock (lines) lines.Enqueue("quit");
            }) { IsBackground = true };
            reader.Start();
            string shown = "";
            float waitUntil = 0;
            while (!quit)
            {
                Frame();
                string now = Describe(LastScreen, false);
                if (now != shown)
                {
                    shown = now;
                    outw.WriteLine("--- screen (frame " + Time.frameCount + ") ---");
                    outw.Write(now);
                    outw.Flush();
                }
                Thread.Sleep(15);
                if (input.Count > 0 || Time.realtimeSinceStartup < waitUntil) continue;
                string cmd = null;
                lock (lines) if (lines.Count > 0) cmd = lines.Dequeue();
                if (cmd == null) continue;
                string[] a = cmd.Trim().Split(' ', 2);
                string rest = a.Length > 1 ? a[1] : "";
                string[] p = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Func<int, float> F = i => float.Parse(p[i], CultureInfo.InvariantCulture);
                try
                {
                    switch (a[0])
                    {
                        case "click":
                            if (rest.StartsWith("#"))
                            {
                                GUIItem it = LastScreen[int.Parse(rest.Substring(1)) - 1];
                                Click(it.rect.x + it.rect.width / 2, it.rect.y + it.rect.height / 2);
                            }
                            else Click(F(0), F(1));
                            break;
                        case "type": Type(rest); break;
                        case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                        case "scroll": Scroll(F(0), F(1), F(2)); break;
                        case "gps": Device.latitude = F(0); Device.longitude = F(1); Device.locationEnabled = true; break;
                        case "gpsoff": Device.locationEnabled = false; break;
                        case "wifi": Device.wifiBSSID = p.Length > 0 ? p[0] : ""; Device.wifiSSID = p.Length > 1 ? p[1] : ""; break;
                        case "wait": waitUntil = Time.realtimeSinceStartup + F(0); break;
                        case "screen": outw.Write(Describe(LastScreen, rest == "all")); break;
                        case "quit": quit = true; break;
                        case "": break;
                        default: outw.WriteLine("commands: click X Y | click #N | type TEXT | key NAME | scroll X Y DY | gps LAT LON | gpsoff | wifi BSSID [SSID] | wait N | screen [all] | quit"); break;
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is ArgumentOutOfRangeException)
                {
                    outw.WriteLine("bad command: " + cmd);
                }
            }
            PlayerPrefs.Save();
        }
    }
}
