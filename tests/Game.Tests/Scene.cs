using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the player on a scene with a fresh data folder and the game's statics as at program start.</summary>
    static class Scene
    {
        public static string Start(string scene, double pace = 0)
        {
            var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Player.Pace = pace;
            Player.Stop();
            StaticState.Restore();
            Player.Start(scene, data);
            return data;
        }

        public static string Text(string path) { return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text; }
        public static string Sprite(string path) { return Player.Find(path).GetComponent<UnityEngine.UI.Image>().sprite?.name; }

        /// <summary>The text of the toast shown last (toasts are pooled under UIRoot).</summary>
        public static string LastToast()
        {
            var root = Player.Find("UIRoot").transform;
            string text = null;
            foreach (UnityEngine.Transform t in root)
                if (t.name == "toast(Clone)" && t.gameObject.activeSelf) text = t.Find("Text").GetComponent<UnityEngine.UI.Text>().text;
            return text;
        }
    }

    /// <summary>
    /// One test process plays many program starts: the game's static fields go back to the values they had before any
    /// game code ran (collections emptied again), as a fresh process would have them.
    /// </summary>
    static class StaticState
    {
        static List<(FieldInfo field, object value, object[] items)> s_snapshot;

        /// <summary>The snapshot is taken when the tests load, before any test can run game code.</summary>
        [ModuleInitializer] internal static void TakeAtLoad() { Take(); }

        public static void Restore()
        {
            foreach (var (f, v, items) in s_snapshot)
            {
                if (!f.IsInitOnly) f.SetValue(null, v);
                if (items == null) continue;
                if (v is IList list) { list.Clear(); foreach (var x in items) list.Add(x); }
                else if (v is IDictionary dict) { dict.Clear(); foreach (DictionaryEntry e in items) dict.Add(e.Key, e.Value); }
                else v.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(v, null);
            }
        }

        static void Take()
        {
            s_snapshot = new List<(FieldInfo, object, object[])>();
            var asm = typeof(MainLogic.MLFramework).Assembly;
            foreach (var t in asm.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); } catch (Exception) { continue; }
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral) continue;
                    var v = f.GetValue(null);
                    object[] items = null;
                    if (v is IList list) items = list.Cast<object>().ToArray();
                    else if (v is IDictionary dict) items = dict.Cast<object>().ToArray();
                    else if (v is IEnumerable && !(v is string) && !(v is Array) && v?.GetType().GetMethod("Clear", Type.EmptyTypes) != null) items = new object[0];
                    s_snapshot.Add((f, v, items));
                }
            }
        }
    }
}
