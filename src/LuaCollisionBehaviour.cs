/*
 * Forwards 3D collision enter and exit messages to Lua: Setup looks up matching functions in the
 * LuaBehaviour's script table, and each Unity callback calls its function with that table and the
 * Collision.
 */
using System;
using UnityEngine;
using XLua;

class LuaCollisionBehaviour : LuaBehaviourMessageBase
{
    Action<LuaTable, Collision> luaOnCollisionEnter = null;
    Action<LuaTable, Collision> luaOnCollisionExit = null;
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionEnter", out luaOnCollisionEnter);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionExit", out luaOnCollisionExit);
    }
    void OnCollisionEnter(Collision col)
    {
        // The delegate is null when the script has no such function, and the message is then
        // ignored.
        if (luaOnCollisionEnter != null)
        {
            luaOnCollisionEnter(mLuaBehaviour.returnScriptEnv, col);
        }
    }
    void OnCollisionExit(Collision col)
    {
        if (luaOnCollisionExit != null)
        {
            luaOnCollisionExit(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
