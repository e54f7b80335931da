/*
 * Signature of a C# function callable from Lua, taking the Lua state pointer and returning an int.
 */
using System;
using AOT;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(System.IntPtr L);
}
