/*
 * Lets a caller wait on a yield value and then run a callback; CoroutineConfig marks the wait
 * types Lua may call into.
 */
using System.Collections;
using UnityEngine;
using XLua;
using System;
using System.Collections.Generic;

[LuaCallCSharp(GenFlag.No)]
public class Coroutine_Runner : MonoBehaviour
{
    public void YieldAndCallback(object to_yield, Action callback)
    {
        StartCoroutine(CoBody(to_yield, callback));
    }

    private IEnumerator CoBody(object to_yield, Action callback)
    {
        // A nested IEnumerator runs as its own coroutine, so the callback waits for it to finish;
        // any other value is yielded to Unity as is.
        if(to_yield is IEnumerator)
            yield return StartCoroutine((IEnumerator)to_yield);
        else
            yield return to_yield;

        callback();
    }
}

public static class CoroutineConfig
{
    [LuaCallCSharp(GenFlag.No)]
    public static List<Type> LuaCallCSharp
    {
        get 
        {
            return new List<Type>() 
            {
                typeof(WaitForSeconds),
                typeof(WWW)
            };
        }
    }
}
