// Stand-in for xLua's LuaTable: a Lua table held through NLua; a Lua function read into a delegate type becomes that delegate.
using System;

namespace XLua
{
    /// <summary>
    /// ToString gives the fixed text "table" in this stub, while xLua's own LuaTable adds the
    /// table's reference number.
    /// </summary>
    public class LuaTable
    {
        readonly LuaEnv env;
        internal readonly NLua.LuaTable table;

        internal LuaTable(LuaEnv env, NLua.LuaTable table)
        {
            this.env = env;
            this.table = table;
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            object raw = table[key];
            if (raw is NLua.LuaFunction function && typeof(Delegate).IsAssignableFrom(typeof(TValue)))
                value = (TValue)(object)env.translator.MakeDelegate(typeof(TValue), function);
            else
                value = raw == null ? default(TValue) : (TValue)env.translator.FromNLua(raw);
        }

        public void Set<TKey, TValue>(TKey key, TValue value) { table[key] = value is LuaTable t ? t.table : (object)value; }

        public void SetMetaTable(LuaTable metaTable) { ((NLua.LuaFunction)env.lua["setmetatable"]).Call(table, metaTable.table); }

        public override string ToString() { return "table"; }
    }
}
