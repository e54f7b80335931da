/*
 * Code generation flags; the GCOptimize value is marked obsolete in favor of GCOptimizeAttribute.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No,
        [Obsolete("use GCOptimizeAttribute instead")]
        GCOptimize
    }
}
