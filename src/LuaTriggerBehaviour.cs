/*
 * Forwards 3D trigger enter and exit messages to Lua: Setup fetches both functions from the script
 * table, and each callback passes that table and the other Collider.
 */
using System;
using UnityEngine;
using XLua;

class LuaTriggerBehaviour : LuaBehaviourMessageBase
{
    Action<LuaTable, Collider> luaOnTriggerEnter = null;
    Action<LuaTable, Collider> luaOnTriggerExit = null;
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnTriggerEnter", out luaOnTriggerEnter);
        mLuaBehaviour.returnScriptEnv.Get("OnTriggerExit", out luaOnTriggerExit);
    }
    /// <summary>
    /// A null delegate means the script has no OnTriggerEnter, so the trigger is ignored.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (luaOnTriggerEnter != null)
        {
            luaOnTriggerEnter(mLuaBehaviour.returnScriptEnv, col);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (luaOnTriggerExit != null)
        {
            luaOnTriggerExit(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
