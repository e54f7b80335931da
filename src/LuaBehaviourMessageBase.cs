/*
 * Base component that keeps the LuaBehaviour passed to Setup for subclasses.
 */
using UnityEngine;
using XLua;

public class LuaBehaviourMessageBase : MonoBehaviour
{
    [HideInInspector]
    public LuaBehaviour mLuaBehaviour = null;

    public virtual void Setup(LuaBehaviour luaBehaviour)
    {
        mLuaBehaviour = luaBehaviour;
    }
}
