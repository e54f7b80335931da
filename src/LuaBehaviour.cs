using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// Runs its Lua script in XLuaManager's env and keeps the module table the script returns. For each physics message
/// the table defines, it adds the Lua*Behaviour that relays it.
/// </summary>
public class LuaBehaviour : MonoBehaviour
{
    public TextAsset luaScript;
    public List<Injection> injections;

    [HideInInspector]
    public LuaTable returnScriptEnv;

    void Awake()
    {
        // The script gets its own env: the globals, plus each injection under its name.
        LuaEnv luaEnv = MonoSingleton<XLuaManager>.Instance.luaEnv;
        LuaTable scriptEnv = luaEnv.NewTable();
        LuaTable meta = luaEnv.NewTable();
        meta.Set("__index", luaEnv.Global);
        scriptEnv.SetMetaTable(meta);
        if (injections != null)
        {
            foreach (Injection injection in injections)
            {
                scriptEnv.Set(injection.name, injection);
            }
        }
        returnScriptEnv = luaEnv.DoString(luaScript.text, luaScript.name, scriptEnv)[0] as LuaTable;

        AddRelay<LuaTriggerBehaviour>("OnTriggerEnter", "OnTriggerExit");
        AddRelay<LuaTriggerBehaviour2D>("OnTriggerEnter2D", "OnTriggerExit2D");
        AddRelay<LuaCollisionBehaviour>("OnCollisionEnter", "OnCollisionExit");
        AddRelay<LuaCollisionBehaviour2D>("OnCollisionEnter2D", "OnCollisionExit2D");
        AddRelay<LuaCollisionStayBehaviour>("OnCollisionStay");
        AddRelay<LuaCollisionStayBehaviour2D>("OnCollisionStay2D");
    }

    void AddRelay<T>(params string[] messages) where T : LuaBehaviourMessageBase
    {
        foreach (string message in messages)
        {
            object function;
            returnScriptEnv.Get(message, out function);
            if (function != null)
            {
                gameObject.AddComponent<T>().Setup(this);
                return;
            }
        }
    }
}
