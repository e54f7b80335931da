/*
 * Forwards OnCollisionStay, sent each physics step while contact lasts, to the script's matching
 * function with the table and Collision; skipped when the script defines none.
 */
using System;
using UnityEngine;
using XLua;

class LuaCollisionStayBehaviour : LuaBehaviourMessageBase
{
    Action<LuaTable, Collision> luaOnCollisionStay = null;
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionStay", out luaOnCollisionStay);
    }
    void OnCollisionStay(Collision col)
    {
        if (luaOnCollisionStay != null)
        {
            luaOnCollisionStay(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
