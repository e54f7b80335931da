using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyveNex;
using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void GameLaunchWaitsForTheBundleManagerThenInstantiatesTheLauncher()
        {
            // Right after the scene starts the launcher clone must be absent; half a second later
            // both it and the bundle manager exist, so the launcher waits on the manager.
            Scene.Start("GameLaunch");
            Assert.False(Player.Exists("GameLaunch(Clone)"));
            Player.Wait(0.5f);
            Assert.True(Player.Exists("AssetBundleManager"));
            Assert.True(Player.Exists("GameLaunch(Clone)"));
        }

        [Fact]
        public void TheTestHarnessDownloadsTheHotUpdateThenOpensTheTestScene()
        {
            // The fixture is disposed when the using block ends, so its server lives only for this
            // test.
            using (var f = new ServerFixture())
            {
                Scene.Start("GameLaunch", f.Pace);
                // Points the update host at the fixture's HTTP port on loopback, set after the
                // scene starts and before the harness is triggered.
                PlayerPrefs.SetString("UpdateHost", "127.0.0.1:" + f.Server.HttpPort);
                global::Test.GOGOGO();
                // Waits up to 20 seconds of player time for the active scene to become TestScene.
                Assert.True(Player.WaitUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestScene", 20));
                // A file in persistentDataPath and a log line both show that the update files were
                // actually fetched and written.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "LoginAward.json")));
                Assert.Contains(Player.Log, l => l == "Updated heroAttriEN.json");
            }
        }

        /// <summary>Every message class writes and reads back the same bytes, nested lists and enums included.</summary>
        [Fact]
        public void EveryProtocolMessageRoundTripsThroughItsWireForm()
        {
            // A fixed seed gives the same filled values on every run, so a type that fails does so
            // again.
            var rng = new System.Random(7);
            // A parameterless constructor is required because the copy is made with
            // Activator.CreateInstance.
            var types = typeof(IProtoObject).Assembly.GetTypes()
                .Where(t => typeof(IProtoObject).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            // Guards against a scan that finds nothing, which would let the loop pass vacuously.
            Assert.True(types.Count > 100);
            foreach (var t in types)
            {
                var obj = (IProtoObject)Fill(t, rng, 0);
                var first = new BufferData();
                obj.Dump(first);
                var copy = (IProtoObject)Activator.CreateInstance(t);
                // An empty dump is not loaded; the fresh instance is dumped as it stands and must
                // still give the same zero-length output.
                if (first.uSize > 0) copy.Load(first);
                var second = new BufferData();
                copy.Dump(second);
                Assert.True(first.uSize == second.uSize, t.Name);
                // A null buffer counts as empty, and only the first uSize bytes are compared.
                Assert.True((first.buff ?? new byte[0]).Take(first.uSize).SequenceEqual((second.buff ?? new byte[0]).Take(second.uSize)), t.Name);
                // The clone must serialise to the same bytes as the original, so every field has
                // to be copied.
                var clone = obj.Clone();
                var third = new BufferData();
                clone.Dump(third);
                Assert.True((first.buff ?? new byte[0]).Take(first.uSize).SequenceEqual((third.buff ?? new byte[0]).Take(third.uSize)), t.Name + " clone");
            }
        }

        /// <summary>
        /// Builds a random value of type t, recursing into arrays, lists, dictionaries and public
        /// fields. Depth grows by one per level, and lists, dictionaries and fields stop filling
        /// once it reaches 4.
        /// </summary>
        static object Fill(Type t, System.Random rng, int depth)
        {
            // The non-ASCII character makes the string encoding handle multi-byte text.
            if (t == typeof(string)) return "s" + rng.Next(1000) + "汉";
            if (t == typeof(bool)) return rng.Next(2) == 1;
            if (t == typeof(byte)) return (byte)rng.Next(256);
            // Ranges below: short 0..32766, ushort 0..65534, int -100000..99999, uint 0..99999.
            if (t == typeof(short)) return (short)rng.Next(short.MaxValue);
            if (t == typeof(ushort)) return (ushort)rng.Next(ushort.MaxValue);
            if (t == typeof(int)) return rng.Next(-100000, 100000);
            if (t == typeof(uint)) return (uint)rng.Next(100000);
            // Multiples of 1000 up to about 2.1e12, so values go past the int range.
            if (t == typeof(long)) return (long)rng.Next() * 1000;
            // Multiples of 1/8 are exact in binary, so floats compare bit for bit; for example, 13
            // gives 1.625.
            if (t == typeof(float)) return (float)rng.Next(1000) / 8f;
            // An enum with no members falls back to its default value.
            if (t.IsEnum) { var v = Enum.GetValues(t); return v.Length > 0 ? v.GetValue(rng.Next(v.Length)) : Activator.CreateInstance(t); }
            if (t.IsArray)
            {
                // Arrays always get two elements, whatever the depth.
                var a = Array.CreateInstance(t.GetElementType(), 2);
                for (int i = 0; i < 2; i++) a.SetValue(Fill(t.GetElementType(), rng, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < 2 && depth < 4; i++) list.Add(Fill(t.GetGenericArguments()[0], rng, depth + 1));
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                // Equal keys overwrite each other, so a dictionary with bool keys can end up with
                // one entry.
                for (int i = 0; i < 2 && depth < 4; i++) dict[Fill(t.GetGenericArguments()[0], rng, depth + 1)] = Fill(t.GetGenericArguments()[1], rng, depth + 1);
                return dict;
            }
            var o = Activator.CreateInstance(t);
            // Only public instance fields that are not readonly are filled; at depth 4 they keep
            // the constructor's values.
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsInitOnly && depth < 4) f.SetValue(o, Fill(f.FieldType, rng, depth + 1));
            return o;
        }

        [Fact]
        public void TheTemplatesLookUpByKeyAndByPrefix()
        {
            Assert.Equal("Share", StringsTemplate.Tem("ShareLabel").text);
            Assert.Null(StringsTemplate.Tem("NoSuchKey"));
            Assert.Equal("Dress", DressupTemplate.Tem("Dress_01").Type);
            Assert.Single(DressupTemplate.Lis("Dress_01"));
            Assert.True(DressupTemplate.Lis().Count > 500);
            // The nextday message text holds three parts separated by "|||".
            Assert.Equal(3, MessageTemplate.Tem("notifi", "nextday").Text.Split(new[] { "|||" }, StringSplitOptions.None).Length);
            Assert.Equal(3, MessageTemplate.Lis("notifi").Count);
            Assert.NotNull(RoleTemplate.Tem("1001"));
            Assert.Empty(ScrollItemTemplate.Lis());
        }

        /// <summary>
        /// Each lifecycle message and coroutine step is logged as name:message into one shared
        /// static list, which the test clears before each phase.
        /// </summary>
        class Probe : MonoBehaviour
        {
            public static List<string> Calls = new List<string>();
            public Probe other;
            public GameObject child;
            void Awake() { Calls.Add(name + ":Awake"); }
            void OnEnable() { Calls.Add(name + ":OnEnable"); }
            void Start() { Calls.Add(name + ":Start"); }
            void Update() { Calls.Add(name + ":Update"); }
            void OnDestroy() { Calls.Add(name + ":OnDestroy"); }
            public IEnumerator Wait(float s) { Calls.Add("wait"); yield return new WaitForSeconds(s); Calls.Add("waited"); yield return null; Calls.Add("next frame"); }
        }

        [Fact]
        public void TheEngineRunsMessagesDestroysAtFrameEndAndCopiesReferencesIntoClones()
        {
            Scene.Start("GameLaunch");
            Probe.Calls.Clear();
            var go = new GameObject("a");
            var p = go.AddComponent<Probe>();
            // Awake and OnEnable run inside AddComponent, while Start and Update wait for the next
            // frame.
            Assert.Equal(new[] { "a:Awake", "a:OnEnable" }, Probe.Calls);
            Player.Frame();
            Assert.Equal(new[] { "a:Awake", "a:OnEnable", "a:Start", "a:Update" }, Probe.Calls);

            var kid = new GameObject("kid");
            kid.transform.SetParent(go.transform);
            p.child = kid;
            // Self and child references inside the copied hierarchy must point to the copies after
            // Instantiate.
            p.other = p;
            var clone = UnityEngine.Object.Instantiate(p);
            Assert.Equal("a(Clone)", clone.name);
            Assert.Same(clone, clone.other);
            Assert.Same(clone.transform.Find("kid").gameObject, clone.child);

            Probe.Calls.Clear();
            UnityEngine.Object.Destroy(go);
            // Destroy is deferred to the end of the frame: until then the object still compares
            // non-null and OnDestroy has not run.
            Assert.True(go != null);
            Assert.Empty(Probe.Calls.Where(c => c.EndsWith("OnDestroy")));
            Player.Frame();
            // After the frame, Unity's overloaded == makes both the GameObject and its component
            // equal null.
            Assert.True(go == null);
            Assert.True(p == null);
            Assert.Contains("a:OnDestroy", Probe.Calls);

            Probe.Calls.Clear();
            clone.StartCoroutine(clone.Wait(1f));
            // Entries without a colon are the coroutine's markers; the code before the first yield
            // runs inside StartCoroutine.
            Assert.Equal(new[] { "wait" }, Probe.Calls.Where(c => !c.Contains(":")));
            Player.Wait(0.9f);
            Assert.DoesNotContain("waited", Probe.Calls);
            // The 1 s wait ends between 0.9 s and 1.1 s, and the yield return null keeps "next
            // frame" back until one more frame.
            Assert.True(Player.WaitUntil(() => Probe.Calls.Contains("waited"), 0.2f));
            Assert.DoesNotContain("next frame", Probe.Calls);
            Player.Frame();
            Assert.Contains("next frame", Probe.Calls);
        }
    }
}
