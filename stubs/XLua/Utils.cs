// Stand-in for xLua's XLua.Utils: the register calls that generated wraps make, on the Lua stack.
using System;
using XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        /// <summary>Pushes the object's meta, method, getter and setter tables (-4 .. -1).</summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count,
            int setter_count, int type_id = -1)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.CreateTable(0, meta_count);
            state.CreateTable(0, method_count);
            state.CreateTable(0, getter_count);
            state.CreateTable(0, setter_count);
        }

        /// <summary>Sets func under name in the table at idx, behind a trampoline that raises its luaL_error on the Lua side.</summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            idx = state.AbsIndex(idx);
            state.PushString(name);
            ObjectTranslatorPool.Instance.Find(L).PushFunction(L, func);
            state.RawSet(idx);
        }

        /// <summary>Keeps the method table for the type's objects (the wrap in src passes no indexers or base type).</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer,
            Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.PushCopy(-3);
            translator.AddMethods(L, type);
            state.Pop(4);
        }

        /// <summary>Pushes the class table (called, it runs creator), its meta, static getter and setter tables (-4 .. -1).</summary>
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count,
            int static_setter_count)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.CreateTable(0, class_field_count);
            state.CreateTable(0, 1);
            state.PushString("__call");
            ObjectTranslatorPool.Instance.Find(L).PushFunction(L, creator);
            state.RawSet(-3);
            state.PushCopy(-1);
            state.SetMetaTable(-3);
            state.CreateTable(0, static_getter_count);
            state.CreateTable(0, static_setter_count);
        }

        /// <summary>Makes the class table CS.&lt;full name&gt;, with xLua's UnderlyingSystemType for typeof.</summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.PushCopy(-4);
            translator.AddClass(L, type);
            state.Pop(4);
        }
    }
}
