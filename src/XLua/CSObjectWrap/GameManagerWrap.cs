/*
 * Exposes GameManager to Lua through xLua: __Register builds the instance method table with
 * StartGame, QuitGame and the onStartGameCallback event accessor, then registers the class with
 * __CreateInstance as its constructor. Each callback finds the ObjectTranslator for the Lua state
 * and reads the target object from stack slot 1. Any other arguments come from later slots, and
 * any C# exception becomes a Lua error. The constructor hands back the shared singleton rather
 * than a new object.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class GameManagerWrap 
    {
        public GameManagerWrap()
        {
        }

        /// <summary>
        /// The RegisterFunc calls write into the table at stack index -3 that BeginObjectRegister
        /// leaves, so they must sit between BeginObjectRegister and EndObjectRegister, before the
        /// class section starts.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(GameManager);
            Utils.BeginObjectRegister(type, L, objectTranslator, 0, 3, 0, 0, -1);
            Utils.RegisterFunc(L, -3, "StartGame", (XLua.LuaDLL.lua_CSFunction)_m_StartGame);
            Utils.RegisterFunc(L, -3, "QuitGame", (XLua.LuaDLL.lua_CSFunction)_m_QuitGame);
            Utils.RegisterFunc(L, -3, "onStartGameCallback", (XLua.LuaDLL.lua_CSFunction)_e_onStartGameCallback);
            Utils.EndObjectRegister(type, L, objectTranslator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, (XLua.LuaDLL.lua_CSFunction)__CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one stack value is accepted. Any other count skips this branch and
                // reaches the invalid-arguments error below.
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    // A MonoBehaviour made with new has no GameObject to run StartGame's coroutine on.
                    GameManager gameManager = MonoSingleton<GameManager>.Instance;
                    objectTranslator.Push(L, gameManager);
                    return 1;
                }
            }
            catch (System.Exception exception)
            {
                // The Lua error carries the full exception text, including the stack trace.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to GameManager constructor!");
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_StartGame(System.IntPtr L)
        {
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver, so Lua calls this with colon syntax:
                // gm:StartGame("Main") puts gm in slot 1 and "Main" in slot 2.
                GameManager gameManager = (GameManager)objectTranslator.FastGetCSObj(L, 1);
                string entranceSceneName = XLua.LuaDLL.Lua.lua_tostring(L, 2);
                gameManager.StartGame(entranceSceneName);
                return 0;
            }
            catch (System.Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_QuitGame(System.IntPtr L)
        {
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                GameManager gameManager = (GameManager)objectTranslator.FastGetCSObj(L, 1);
                gameManager.QuitGame();
                return 0;
            }
            catch (System.Exception exception)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exception);
            }
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _e_onStartGameCallback(System.IntPtr L)
        {
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                int __gen_param_count = XLua.LuaDLL.Lua.lua_gettop(L);

                GameManager gen_to_be_invoked = (GameManager)objectTranslator.FastGetCSObj(L, 1);

                // The delegate in slot 3 is checked before the argument count, so a call without a
                // handler fails with this message even when the count is also wrong.
                GameManager.OnStartGameCallback gen_delegate = objectTranslator.GetDelegate<GameManager.OnStartGameCallback>(L, 3);
                if (gen_delegate == null)
                {
                    return XLua.LuaDLL.Lua.luaL_error(L, "#3 need GameManager.OnStartGameCallback!");
                }

                // Lua adds or removes a handler with gm:onStartGameCallback("+", fn) or
                // gm:onStartGameCallback("-", fn): self, operator and function make three values.
                if (__gen_param_count == 3)
                {
                    if (XLua.LuaDLL.Lua.xlua_is_eq_str(L, 2, "+"))
                    {
                        gen_to_be_invoked.onStartGameCallback += gen_delegate;
                        return 0;
                    }
                    // Removing a handler that was never added leaves the event unchanged, as C#
                    // delegate removal does.
                    if (XLua.LuaDLL.Lua.xlua_is_eq_str(L, 2, "-"))
                    {
                        gen_to_be_invoked.onStartGameCallback -= gen_delegate;
                        return 0;
                    }
                }
            }
            catch (System.Exception gen_e)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for a wrong argument count or an operator other than + or -.
            XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to GameManager.onStartGameCallback!");
            return 0;
        }
    }
}
