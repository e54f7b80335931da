/*
 * Bit flags for optimization; PackAsTable is the single bit 1 and Default is none.
 */
using System;

namespace XLua
{
    [FlagsAttribute]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1
    }
}
