/*
 * A serializable named slot that holds one value of several kinds (objects, strings, numbers,
 * vectors or lists), so Unity can store it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Injection
{
    public string name;
    public Object objValue;
    /// <summary>
    /// 如果有多个的 可以使用这个 LuaTable 里面 甭管是什么类型都可以使用 listObjValue【“name”】来获取
    /// </summary>
    public List<Object> listObjValue;

    public string strValue;

    public int intValue;

    public float floatValue;

    public Vector2 vec2Value;

    public Vector3 vec3Value;

    public List<string> listStrValue;

    public Object atlasValue;
}
