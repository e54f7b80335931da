// Stand-in for xLua's XLua.LuaDLL.Lua (the native xlua.dll calls), on KeraLua's Lua 5.4.
using System;

namespace XLua.LuaDLL
{
    public static class Lua
    {
        /// <summary>The message of a luaL_error in the running C# function; its trampoline raises it once the function has returned.</summary>
        [ThreadStatic] internal static string s_error;

        public static int lua_gettop(IntPtr L) { return KeraLua.Lua.FromIntPtr(L).GetTop(); }

        public static string lua_tostring(IntPtr L, int index) { return KeraLua.Lua.FromIntPtr(L).ToString(index, false); }

        /// <summary>True if the value is a string equal to str (xlua.dll's own C function).</summary>
        public static bool xlua_is_eq_str(IntPtr L, int index, string str)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            return state.Type(index) == KeraLua.LuaType.String && state.ToString(index, false) == str;
        }

        /// <summary>
        /// Records the error instead of raising it: a longjmp out of a C# catch block aborts the process under .NET.
        /// The trampoline around each registered function (Utils.RegisterFunc) hands it to Lua, which raises it.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            s_error = message;
            return 0;
        }
    }
}
