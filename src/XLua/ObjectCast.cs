using System;
using AOT;

#if THREAD_SAFT || HOTFIX_ENABLE
using System.Collections.Concurrent;
#endif

namespace XLua
{
    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(IntPtr L, int idx);
}
