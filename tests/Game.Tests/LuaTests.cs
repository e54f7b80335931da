/*
 * Exercises the Lua bridge in the LuaBridge scene. Each test starts the scene fresh, runs Lua
 * chunks in the current environment taken from the XLuaManager singleton, then advances the
 * player. It checks the player log, where Lua's print output appears with a "LUA: " prefix. The
 * tests cover GameManager's start callbacks and argument errors, its quit call, trigger and 2D
 * collision relays into Lua tables, Coroutine_Runner's wait-then-callback and HotfixManager's
 * hotfix list.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using XLua;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Lua bridge: GameManager's Lua API, LuaBehaviour's relays, Coroutine_Runner and the hotfix XML.</summary>
    public class LuaTests
    {
        /// <summary>
        /// The singleton's field is re-read on each access, so after the environment is replaced a
        /// test sees the new one; the first test relies on this by comparing against a saved
        /// reference.
        /// </summary>
        static LuaEnv Env { get { return MonoSingleton<XLuaManager>.Instance.luaEnv; } }
        /// <summary>
        /// Lua print joins its arguments with tabs, so print('started', x) is matched as "LUA:
        /// started\t1".
        /// </summary>
        static bool Logged(string line) { return Player.Log.Contains(line); }

        [Fact]
        public void StartGameRunsTheSubscribedCallbackOnceTheEnvHasRestarted()
        {
            Scene.Start("LuaBridge");
            var before = Env;
            // Two callbacks are subscribed and the second is removed again with '-'. gm and x are
            // globals, so the test can later check whether they survive into the environment
            // StartGame creates.
            before.DoString(@"
                gm = CS.GameManager()
                x = 1
                gm:onStartGameCallback('+', function() print('started', x) end)
                local function other() print('other') end
                gm:onStartGameCallback('+', other)
                gm:onStartGameCallback('-', other)
                gm:StartGame('battle')");
            // StartGame replaces the Lua environment; the test waits up to 1 s of player time for
            // Env to stop being the saved one.
            Assert.True(Player.WaitUntil(() => Env != before, 1));
            // The order is swap first, callback later: when the new environment is seen, the
            // callback has not printed yet.
            Assert.False(Logged("LUA: started\t1"));
            Assert.True(Player.WaitUntil(() => Logged("LUA: started\t1"), 1));
            // 'other' was removed with '-' before StartGame, so it must never print.
            Assert.False(Logged("LUA: other"));
            // The new environment has none of the old globals, so gm reads back as nil, which
            // arrives here as null.
            Assert.Null(Env.DoString("return gm")[0]);
        }

        /// <summary>
        /// Each case pairs a chunk with a wrong argument with the end of the expected error text;
        /// only the tail is compared, so any prefix on the message doesn't matter.
        /// </summary>
        [Theory]
        [InlineData("CS.GameManager(1)", "invalid arguments to GameManager constructor!")]
        [InlineData("CS.GameManager():onStartGameCallback('*', print)", "invalid arguments to GameManager.onStartGameCallback!")]
        [InlineData("CS.GameManager():onStartGameCallback('+')", "#3 need GameManager.OnStartGameCallback!")]
        public void AWrongArgumentRaisesTheWrapsErrorAndTheEnvGoesOn(string chunk, string message)
        {
            Scene.Start("LuaBridge");
            var e = Assert.ThrowsAny<Exception>(() => Env.DoString(chunk));
            Assert.EndsWith(message, e.Message);
            // After the error the same environment still runs code, and Lua's integer 2 comes back
            // as a long.
            Assert.Equal(2L, Env.DoString("return 1 + 1")[0]);
        }

        [Fact]
        public void QuitGameDestroysTheHostRoot()
        {
            Scene.Start("LuaBridge");
            Env.DoString("CS.GameManager():QuitGame()");
            Player.Frame();
            // One frame after QuitGame, the host root object no longer exists.
            Assert.False(Player.Exists("_LBLibrarySubGameUnity_"));
        }

        [Fact]
        public void TheGateScriptHearsTheBallEnterAndLeaveItsTrigger()
        {
            Scene.Start("LuaBridge");
            var gate = Player.Find("_LBLibrarySubGameUnity_/Gate");
            // The Gate carries only the trigger relay, so any Lua output it produces comes from
            // trigger events alone.
            Assert.NotNull(gate.GetComponent("LuaTriggerBehaviour"));
            Assert.Null(gate.GetComponent("LuaCollisionBehaviour"));
            // The ball's enter is logged within 1.5 s, but its exit, counted as the first pass,
            // only shows up within the following second.
            Player.Wait(1.5f);
            Assert.True(Logged("LUA: enter Ball"));
            Assert.False(Logged("LUA: exit Ball, passes 1"));
            Player.Wait(1f);
            Assert.True(Logged("LUA: exit Ball, passes 1"));
        }

        /// <summary>
        /// Lua module handed to LuaBehaviour: enter prints the other object's name and the injected
        /// global probe's intValue, each stay increments a counter on the table itself, and exit
        /// prints that count.
        /// </summary>
        const string Bumper = @"
            local M = { stays = 0 }
            function M:OnCollisionEnter2D(c) print('enter ' .. c.gameObject.name .. ' ' .. probe.intValue) end
            function M:OnCollisionStay2D(c) self.stays = self.stays + 1 end
            function M:OnCollisionExit2D(c) print('exit after ' .. self.stays .. ' stays') end
            return M";

        /// <summary>
        /// Cases are (kinematic, told): a dynamic puck makes the script print, while a kinematic
        /// puck against the bumper, which has no body, makes it print nothing.
        /// </summary>
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void A2DCollisionReachesTheScriptOnlyWithADynamicBody(bool kinematic, bool told)
        {
            Scene.Start("LuaBridge");
            var bumper = new GameObject("Bumper");
            // The bumper stays inactive while its collider, script and injections are added, and
            // is only activated once they are all in place.
            bumper.SetActive(false);
            bumper.AddComponent<BoxCollider2D>();
            var lua = bumper.AddComponent<LuaBehaviour>();
            lua.luaScript = new TextAsset(Bumper);
            lua.injections = new List<Injection> { new Injection { name = "probe", intValue = 7 } };
            bumper.SetActive(true);
            var puck = new GameObject("Puck");
            puck.AddComponent<BoxCollider2D>();
            puck.AddComponent<Rigidbody2D>().isKinematic = kinematic;
            puck.transform.position = new Vector3(5, 0, 0);
            Player.Frame();
            // Frame trace: the puck sits at x = 5, is moved onto the bumper at x = 0.5, and stays
            // there for three frames (enter, stay 1, stay 2). It is then moved back to x = 5 for
            // the exit, which gives "exit after 2 stays".
            puck.transform.position = new Vector3(0.5f, 0, 0);
            Player.Frame();
            Player.Frame();
            Player.Frame();
            puck.transform.position = new Vector3(5, 0, 0);
            Player.Frame();
            // Both the enter line, with the probe value 7, and the exit line must match the same
            // expectation.
            Assert.Equal(told, Logged("LUA: enter Puck 7"));
            Assert.Equal(told, Logged("LUA: exit after 2 stays"));
        }

        [Fact]
        public void CoroutineRunnerCallsBackAfterTheWait()
        {
            Scene.Start("LuaBridge");
            // A new GameObject gets a Coroutine_Runner, which yields a 1 s WaitForSeconds and then
            // calls the Lua function.
            Env.DoString(@"
                local runner = CS.UnityEngine.GameObject('Runner'):AddComponent(typeof(CS.Coroutine_Runner))
                runner:YieldAndCallback(CS.UnityEngine.WaitForSeconds(1), function() print('waited') end)");
            // 0.9 s is before the wait ends; 0.9 + 0.2 = 1.1 s is after it.
            Player.Wait(0.9f);
            Assert.False(Logged("LUA: waited"));
            Player.Wait(0.2f);
            Assert.True(Logged("LUA: waited"));
        }

        [Fact]
        public void FixMethodAppliesEachHotfixOfTheXml()
        {
            Scene.Start("LuaBridge");
            new GameObject("Hotfix").AddComponent<HotfixManager>().FixMethod();
            Assert.True(Logged("xlua.hotfix(CS.GameManager, 'QuitGame', function(self) print('QuitGame, hotfixed') end)"));
        }
    }
}
