using System.Collections;
using XLua;
using XLua.CSObjectWrap;

/// <summary>
/// Owns the game's Lua env. Each new env loads the generated wraps, so Lua finds CS.GameManager.
/// </summary>
public class XLuaManager : MonoSingleton<XLuaManager>
{
    public LuaEnv luaEnv { get; private set; }

    static XLuaManager()
    {
        // What the generated XLuaGenAutoRegister does: every env created from now on registers these wraps.
        LuaEnv.AddIniter((env, translator) => translator.DelayWrapLoader(typeof(GameManager), GameManagerWrap.__Register));
    }

    void Awake()
    {
        luaEnv = new LuaEnv();
    }

    /// <summary>
    /// Waits one frame, so that the Lua call that asked for the restart has returned, then replaces the env.
    /// </summary>
    public IEnumerator RestartGame()
    {
        yield return null;
        luaEnv.Dispose();
        luaEnv = new LuaEnv();
    }

    void OnDestroy()
    {
        luaEnv.Dispose();
    }
}
