/*
 * Forwards 2D collision enter and exit messages to Lua: Setup fetches both functions from the
 * script table, and each callback passes that table and the Collision2D on.
 */
using System;
using UnityEngine;
using XLua;

class LuaCollisionBehaviour2D : LuaBehaviourMessageBase
{
    Action<LuaTable, Collision2D> luaOnCollisionEnter2D = null;
    Action<LuaTable, Collision2D> luaOnCollisionExit2D = null;
    /// <summary>
    /// Setup has to run before messages arrive; until then both delegates are null and collisions
    /// are ignored.
    /// </summary>
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionEnter2D", out luaOnCollisionEnter2D);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionExit2D", out luaOnCollisionExit2D);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (luaOnCollisionEnter2D != null)
        {
            luaOnCollisionEnter2D(mLuaBehaviour.returnScriptEnv, col);
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (luaOnCollisionExit2D != null)
        {
            luaOnCollisionExit2D(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
