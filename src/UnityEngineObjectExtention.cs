using System;
using UnityEngine;

public static class UnityEngineObjectExtention
{
    /// <summary>
    /// 判断Unity Object 是否是同于null.
    /// 备注：当Unity object 调用了destroy之后，会变成fake null,当前函数可以检测fake null
    /// </summary>
    public static bool IsNull(this UnityEngine.Object o)
    {
        // Must stay UnityEngine.Object ==. ReferenceEquals would miss destroyed objects.
        return o == null;
    }
}
