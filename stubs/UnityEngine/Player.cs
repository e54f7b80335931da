// The player: the engine's host. Loads the first scene, runs frames, and forwards the typed input lines (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Player
    {
        /// <summary>Real seconds per virtual second while running frames (1 in the player program; tests run faster).</summary>
        public static double Pace = 1.0;
        /// <summary>Extra host commands (e.g. "lua"), by first word.</summary>
        public static readonly Dictionary<string, Func<string, string>> Commands = new Dictionary<string, Func<string, string>>();
        /// <summary>Every line logged through Debug since the last Start.</summary>
        public static readonly List<string> Log = new List<string>();
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static double s_nextFrameAt;
        static bool s_hooked;

        public static float Time { get { return UnityEngine.Time.time; } }
        public static bool QuitRequested { get { return UnityEngine.Application.QuitRequested; } }

        /// <summary>Starts afresh: clears every object, points the data folder, loads the first scene and runs one frame.</summary>
        public static void Start(string scene, string dataFolder = null)
        {
            if (!s_hooked)
            {
                s_hooked = true;
                UnityEngine.Debug.Logged += (t, s) => { lock (Log) Log.Add((t == LogType.Log ? "" : "[" + t + "] ") + s); };
            }
            Stop();
            lock (Log) Log.Clear();
            UnityEngine.Application.QuitRequested = false;
            if (dataFolder != null) UnityEngine.Application.DataFolder = dataFolder;
            SceneManager.LoadNow(scene, LoadSceneMode.Single);
            s_nextFrameAt = s_clock.Elapsed.TotalSeconds;
            Frame();
        }

        /// <summary>Ends the running game: every object is destroyed (OnDestroy runs), tweens and scenes are dropped.</summary>
        public static void Stop()
        {
            Engine.Reset();
            DG.Tweening.DOTween.Reset();
            SceneManager.Reset();
            UpArpuAds.Api.UpArpuRewardedVideo.Instance.Reset();
        }

        /// <summary>Runs one frame, paced against the real clock by Pace.</summary>
        public static void Frame()
        {
            if (Pace > 0)
            {
                s_nextFrameAt += UnityEngine.Time.Step * Pace;
                double wait = s_nextFrameAt - s_clock.Elapsed.TotalSeconds;
                if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
                else if (wait < -1) s_nextFrameAt = s_clock.Elapsed.TotalSeconds;
            }
            Engine.Frame();
        }
        public static void Wait(float seconds)
        {
            float end = UnityEngine.Time.time + seconds;
            while (UnityEngine.Time.time < end - 1e-4f && !QuitRequested) Frame();
        }
        /// <summary>Runs frames until the condition holds or the time runs out; true if it held.</summary>
        public static bool WaitUntil(Func<bool> condition, float maxSeconds)
        {
            float end = UnityEngine.Time.time + maxSeconds;
            while (!condition())
            {
                if (UnityEngine.Time.time >= end) return false;
                Frame();
            }
            return true;
        }

        /// <summary>An active object by its full path from a scene root ("UIRoot/Panel_login/Button_login"), or by name.</summary>
        /// <remarks>A segment "Name[n]" picks the n-th active child of that name (from 0), where siblings share a name.</remarks>
        public static GameObject Find(string path)
        {
            if (!path.Contains("[")) return GameObject.Find(path.StartsWith("/") ? path : "/" + path) ?? GameObject.Find(path);
            IEnumerable<Transform> level = Engine.Roots().Select(r => r.transform);
            Transform cur = null;
            foreach (var seg in path.Trim('/').Split('/'))
            {
                int b = seg.IndexOf('[');
                string name = b < 0 ? seg : seg.Substring(0, b);
                int index = b < 0 ? 0 : int.Parse(seg.Substring(b + 1, seg.IndexOf(']') - b - 1));
                cur = level.Where(t => t.name == name && t.gameObject.activeInHierarchy).Skip(index).FirstOrDefault();
                if (cur == null) return null;
                level = cur.m_children;
            }
            return cur.gameObject;
        }
        public static bool Exists(string path) { return Find(path) != null; }

        /// <summary>A click on the object as the event system gives it: down, up and click to the handlers above it.</summary>
        public static void Click(string path)
        {
            var go = Find(path) ?? throw new InvalidOperationException("No active object " + path);
            for (var p = go.transform; p != null; p = p.parent)
                foreach (var g in p.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) throw new InvalidOperationException(path + " does not take clicks now");
            var handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) ?? throw new InvalidOperationException(path + " takes no click");
            var rt = go.transform as RectTransform;
            var data = new PointerEventData(EventSystem.current)
            {
                position = rt != null ? UIRaycast.ScreenCenter(rt) : Vector2.zero,
                pointerCurrentRaycast = new RaycastResult { gameObject = go },
                rawPointerPress = go,
                eligibleForClick = true,
            };
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            data.pressPosition = data.position;
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) ?? handler;
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerClickHandler);
        }
        /// <summary>Typing into an input field: its text changes, then the edit ends.</summary>
        public static void Type(string path, string text)
        {
            var go = Find(path) ?? throw new InvalidOperationException("No active object " + path);
            var field = go.GetComponent<UnityEngine.UI.InputField>() ?? throw new InvalidOperationException(path + " takes no text");
            field.TypeText(text);
        }
        /// <summary>A finger down at a screen point for one frame and up the next, as a tap on a phone.</summary>
        public static void Tap(float x, float y)
        {
            var p = new Vector2(x, y);
            Input.SetPointer(p, TouchPhase.Began);
            Frame();
            Input.SetPointer(p, TouchPhase.Ended);
            Frame();
        }
        /// <summary>A finger pressed at one point, moved to another over some frames, and lifted.</summary>
        public static void Drag(float x0, float y0, float x1, float y1, int steps = 5)
        {
            Input.SetPointer(new Vector2(x0, y0), TouchPhase.Began);
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                var p = Vector2.Lerp(new Vector2(x0, y0), new Vector2(x1, y1), i / (float)steps);
                Input.SetPointer(p, TouchPhase.Moved);
                Frame();
            }
            Input.SetPointer(new Vector2(x1, y1), TouchPhase.Ended);
            Frame();
        }

        /// <summary>The active objects, indented by depth, with what their components show.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots())
                Print(root.transform, 0, sb);
            return sb.ToString();
        }
        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            var parts = t.gameObject.m_components.Select(c => c.m_destroyed ? null : c.Describe()).Where(s => !string.IsNullOrEmpty(s));
            sb.Append(' ', depth * 2).Append(t.name);
            var d = string.Join(" ", parts);
            if (d.Length > 0) sb.Append("  ").Append(d);
            if (!(t is RectTransform) && t.localPosition != Vector3.zero) sb.Append("  pos=").Append(t.position);
            sb.Append('\n');
            foreach (var c in t.m_children) Print(c, depth + 1, sb);
        }

        /// <summary>Runs one typed line; returns what it prints (null for nothing). Unknown lines throw.</summary>
        public static string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return null;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            var args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (cmd)
            {
                case "click": Click(rest); Frame(); return null;
                case "type":
                    {
                        int i = rest.IndexOf(' ');
                        Type(i < 0 ? rest : rest.Substring(0, i), i < 0 ? "" : rest.Substring(i + 1));
                        Frame(); return null;
                    }
                case "tap": Tap(F(args[0]), F(args[1])); return null;
                case "drag": Drag(F(args[0]), F(args[1]), F(args[2]), F(args[3]), args.Length > 4 ? int.Parse(args[4]) : 5); return null;
                case "wait": Wait(F(args[0])); return null;
                case "screen": return Screen();
                case "quit": UnityEngine.Application.Quit(); return null;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); Frame(); return null;
                case "button": Input.PressButton(rest); Frame(); return null;
                default:
                    if (Commands.TryGetValue(cmd, out var f)) return f(rest);
                    throw new InvalidOperationException("Unknown line: " + line);
            }
        }
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
