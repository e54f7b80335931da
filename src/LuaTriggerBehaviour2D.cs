/*
 * Forwards 2D trigger enter and exit messages to Lua: Setup fetches both functions from the script
 * table, and each callback passes that table and the other Collider2D.
 */
using System;
using UnityEngine;
using XLua;

class LuaTriggerBehaviour2D : LuaBehaviourMessageBase
{
    Action<LuaTable, Collider2D> luaOnTriggerEnter2D = null;
    Action<LuaTable, Collider2D> luaOnTriggerExit2D = null;
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnTriggerEnter2D", out luaOnTriggerEnter2D);
        mLuaBehaviour.returnScriptEnv.Get("OnTriggerExit2D", out luaOnTriggerExit2D);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (luaOnTriggerEnter2D != null)
        {
            luaOnTriggerEnter2D(mLuaBehaviour.returnScriptEnv, col);
        }
    }
    /// <summary>
    /// The null check lets a script define only one of the two handlers.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (luaOnTriggerExit2D != null)
        {
            luaOnTriggerExit2D(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
