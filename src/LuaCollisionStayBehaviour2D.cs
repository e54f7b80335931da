/*
 * Forwards OnCollisionStay2D, sent each physics step while 2D contact lasts, to the script's
 * matching function with the table and Collision2D; skipped when the script defines none.
 */
using System;
using UnityEngine;
using XLua;

class LuaCollisionStayBehaviour2D : LuaBehaviourMessageBase
{
    Action<LuaTable, Collision2D> luaOnCollisionStay2D = null;
    public override void Setup(LuaBehaviour luaBehaviour)
    {
        base.Setup(luaBehaviour);
        mLuaBehaviour.returnScriptEnv.Get("OnCollisionStay2D", out luaOnCollisionStay2D);
    }
    void OnCollisionStay2D(Collision2D col)
    {
        if (luaOnCollisionStay2D != null)
        {
            luaOnCollisionStay2D(mLuaBehaviour.returnScriptEnv, col);
        }
    }
}
