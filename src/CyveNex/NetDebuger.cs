/*
 * Forwards library log messages, with a "Net: " prefix, to an optional handler for each level; a
 * message is dropped when its level has no handler.
 */
using System;

namespace CyveNex
{
    public static class NetDebuger
    {
        public static System.Action<string> LogWarningEvent;

        public static System.Action<string> LogErrorEvent= null;


        public static System.Action<string> LogEvent;

        public static bool IsDebug = false;

        public static void LogError(string log)
        {
            if (LogErrorEvent != null)
            {
                LogErrorEvent("Net: " + log);
            }
        }

        public static void Log(string log)
        {
            if (LogEvent != null)
            {
                LogEvent("Net: " + log);
            }
        }

        public static void LogWarning(string log)
        {
            if (LogWarningEvent != null)
            {
                LogWarningEvent("Net: " + log);
            }
        }
    }
}
