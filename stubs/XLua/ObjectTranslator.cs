// Stand-in for xLua's ObjectTranslator and ObjectTranslatorPool: C# objects and delegates on an env's Lua state, through NLua.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace XLua
{
    public class ObjectTranslator
    {
        readonly LuaEnv env;
        readonly HashSet<Type> wrapped = new HashSet<Type>(), patched = new HashSet<Type>();
        readonly List<KeraLua.LuaFunction> functions = new List<KeraLua.LuaFunction>();     // kept from the GC while Lua holds them
        readonly Dictionary<(IntPtr, Type), WeakReference<Delegate>> byFunction = new Dictionary<(IntPtr, Type), WeakReference<Delegate>>();
        readonly List<WeakReference> bridges = new List<WeakReference>();

        internal ObjectTranslator(LuaEnv env) { this.env = env; }

        /// <summary>Runs the wrap's register function at once (xLua waits for the type's first use).</summary>
        public void DelayWrapLoader(Type type, Action<IntPtr> loader) { loader(env.L); }

        public void Push(IntPtr L, object o)
        {
            env.lua.Push(o);
            MoveTo(L);
            if (o == null || patched.Contains(o.GetType())) return;
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (wrapped.Contains(t))
                {
                    // NLua gives each type its own metatable: its objects now look in the wrap's methods first.
                    patched.Add(o.GetType());
                    env.patch.Call(o, t.FullName);
                    break;
                }
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            state.PushCopy(index);
            if (state.Handle != env.L) state.XMove(env.lua.State, 1);
            return env.lua.Pop();
        }

        /// <summary>A Lua function as a delegate of type T, the same delegate each time for the same function (so '-' finds it); null for nil.</summary>
        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            var state = KeraLua.Lua.FromIntPtr(L);
            if (state.Type(index) != KeraLua.LuaType.Function) return FastGetCSObj(L, index) as T;
            var key = (state.ToPointer(index), typeof(T));
            if (byFunction.TryGetValue(key, out var weak) && weak.TryGetTarget(out var known)) return known as T;
            var made = MakeDelegate(typeof(T), (NLua.LuaFunction)FastGetCSObj(L, index));
            byFunction[key] = new WeakReference<Delegate>(made);
            return made as T;
        }

        internal Delegate MakeDelegate(Type type, NLua.LuaFunction function)
        {
            var parameters = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            Func<object[], object[]> call = a => function.Call(a.Select(x => x is LuaTable t ? t.table : x).ToArray());
            var made = Expression.Lambda(type, Expression.Invoke(Expression.Constant(call), args), parameters).Compile();
            bridges.Add(new WeakReference(made));
            return made;
        }

        /// <summary>True if a delegate made from one of this state's functions is still held somewhere.</summary>
        internal bool DelegatesAlive()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return bridges.Any(b => b.IsAlive);
        }

        internal object FromNLua(object o) { return o is NLua.LuaTable t ? new LuaTable(env, t) : o; }

        /// <summary>Pushes func wrapped so that a recorded luaL_error comes back as (err, message) and Lua raises it.</summary>
        internal void PushFunction(IntPtr L, LuaDLL.lua_CSFunction func)
        {
            KeraLua.LuaFunction trampoline = l =>
            {
                LuaDLL.Lua.s_error = null;
                int results;
                try { results = func(l); }
                catch (Exception e) { LuaDLL.Lua.s_error = "c# exception:" + e; results = 0; }
                if (LuaDLL.Lua.s_error == null) return results;
                string message = LuaDLL.Lua.s_error;
                LuaDLL.Lua.s_error = null;
                env.lua.Push(env.err);
                MoveTo(l);
                KeraLua.Lua.FromIntPtr(l).PushString(message);
                return 2;
            };
            functions.Add(trampoline);
            var state = KeraLua.Lua.FromIntPtr(L);
            env.lua.Push(env.wrap);
            MoveTo(L);
            state.PushCFunction(trampoline);
            state.Call(1, 1);
        }

        /// <summary>The table on top of the stack holds the type's instance methods; pops it.</summary>
        internal void AddMethods(IntPtr L, Type type)
        {
            env.methods[type.FullName] = FastGetCSObj(L, -1);
            KeraLua.Lua.FromIntPtr(L).Pop(1);
            wrapped.Add(type);
        }

        /// <summary>The table on top of the stack is the type's class table; pops it.</summary>
        internal void AddClass(IntPtr L, Type type)
        {
            var cls = (NLua.LuaTable)FastGetCSObj(L, -1);
            KeraLua.Lua.FromIntPtr(L).Pop(1);
            cls["UnderlyingSystemType"] = type;
            env.classes[type.FullName] = cls;
        }

        void MoveTo(IntPtr L)
        {
            if (L != env.L) env.lua.State.XMove(KeraLua.Lua.FromIntPtr(L), 1);
        }
    }

    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        /// <summary>The translator of the state L belongs to (a coroutine's thread maps to its main state).</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            translators.TryGetValue(KeraLua.Lua.FromIntPtr(L).MainThread.Handle, out var translator);
            return translator;
        }
        internal void Add(IntPtr L, ObjectTranslator translator) { translators[L] = translator; }
        internal void Remove(IntPtr L) { translators.Remove(L); }
    }
}
