// Stand-in for xLua's LuaEnv: a Lua 5.4 state through NLua, with xLua's CS, typeof, print and xlua.hotfix.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        // CS.<namespace>.<class> gives a wrap's class table, else the type through NLua's reflection (luanet).
        // xlua.hotfix can't inject C#: it checks the method exists and, for a wrapped class, puts the function in
        // the wrap's method table, so only Lua callers in this env reach it.
        const string Init = @"
local asm, hasmethod = __xlua_asm, __xlua_hasmethod
__xlua_asm, __xlua_hasmethod = nil, nil
local ERR, classes, methods = {}, {}, {}

local function import(path)
  local name = asm(path)
  if name then
    luanet.load_assembly(name)
    return luanet.import_type(path)
  end
end
local function namespace(prefix)
  return setmetatable({}, {__index = function(t, k)
    local path = prefix and prefix .. '.' .. k or k
    local v = classes[path] or import(path) or namespace(path)
    rawset(t, k, v)
    return v
  end})
end
CS = namespace(nil)

function typeof(cls)
  if type(cls) == 'table' then return rawget(cls, 'UnderlyingSystemType') end
  return luanet.ctype(cls)
end

local Debug = import('UnityEngine.Debug')
function print(...)
  local s = table.pack(...)
  for i = 1, s.n do s[i] = tostring(s[i]) end
  Debug.Log('LUA: ' .. table.concat(s, '\t', 1, s.n))
end

xlua = {}
function xlua.hotfix(cls, name, fn)
  local t = typeof(cls)
  if t == nil or not hasmethod(t, name) then error('xlua.hotfix: no method ' .. tostring(name) .. ' in ' .. tostring(t or cls), 2) end
  local m = methods[t.FullName]
  if m then m[name] = fn end
end

return {
  err = ERR, classes = classes, methods = methods,
  wrap = function(cf)
    return function(...)
      local r = table.pack(cf(...))
      if r[1] == ERR then error(r[2], 2) end
      return table.unpack(r, 1, r.n)
    end
  end,
  patch = function(o, name)
    local meta, m = getmetatable(o), methods[name]
    local index = meta.__index
    meta.__index = function(self, k)
      local f = m[k]
      if f ~= nil then return f end
      return index(self, k)
    end
  end,
  load = function(chunk, name, env)
    local f, e = load(chunk, name, 't', env)
    if not f then error(e, 0) end
    return f()
  end,
}";
        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        internal readonly NLua.Lua lua;
        internal readonly IntPtr L;
        internal readonly ObjectTranslator translator;
        internal readonly NLua.LuaTable err, classes, methods;
        internal readonly NLua.LuaFunction wrap, patch, load;
        bool disposed;

        /// <summary>Runs for each new env, as the generated XLuaGenAutoRegister does to register the wraps.</summary>
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer) { initers.Add(initer); }

        public LuaEnv()
        {
            lua = new NLua.Lua();
            lua.LoadCLRPackage();
            L = lua.State.Handle;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(L, translator);
            lua.RegisterFunction("__xlua_asm", null, typeof(LuaEnv).GetMethod(nameof(AssemblyOf), BindingFlags.NonPublic | BindingFlags.Static));
            lua.RegisterFunction("__xlua_hasmethod", null, typeof(LuaEnv).GetMethod(nameof(HasMethod), BindingFlags.NonPublic | BindingFlags.Static));
            var x = (NLua.LuaTable)lua.DoString(Init, "xlua")[0];
            err = (NLua.LuaTable)x["err"];
            classes = (NLua.LuaTable)x["classes"];
            methods = (NLua.LuaTable)x["methods"];
            wrap = (NLua.LuaFunction)x["wrap"];
            patch = (NLua.LuaFunction)x["patch"];
            load = (NLua.LuaFunction)x["load"];
            foreach (var initer in initers) initer(this, translator);
        }

        public LuaTable Global { get { return new LuaTable(this, (NLua.LuaTable)lua["_G"]); } }

        public LuaTable NewTable() { return new LuaTable(this, (NLua.LuaTable)lua.DoString("return {}")[0]); }

        /// <summary>Runs the chunk (in env's table when given) and returns what it returns; a Lua error throws.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            var results = env == null ? lua.DoString(chunk, chunkName) : load.Call(chunk, chunkName, env.table);
            return results?.Select(translator.FromNLua).ToArray();
        }

        /// <summary>
        /// Closes the state. Real xLua refuses while a C# delegate still holds one of its functions ("try to dispose a
        /// LuaEnv with C# callback!"); here the state then stays open for those delegates.
        /// </summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (translator.DelegatesAlive()) return;
            ObjectTranslatorPool.Instance.Remove(L);
            lua.Dispose();
        }

        static string AssemblyOf(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetType(fullName) != null)?.GetName().Name;
        }

        static bool HasMethod(Type type, string name)
        {
            return type.GetMember(name, MemberTypes.Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Length > 0;
        }
    }
}
