/*
 * Finds a DressupTemplate in the static msData table by a colon-joined key, calling Dic() before
 * reading it and returning null when no entry matches.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public partial class DressupTemplate
{
    protected static Dictionary<string, DressupTemplate> msData = new Dictionary<string, DressupTemplate>();
    protected static bool msIsInit = false;
    // 获得Template
    public static DressupTemplate Tem(params object[] keys)
    {
        Dic();
        // Tem("a", 2) looks up "a:2"; an empty keys array throws at keys[0].
        StringBuilder temKey = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                temKey.Append(":").Append(keys[i].ToString());
            }
        }
        DressupTemplate tem;
        if (msData.TryGetValue(temKey.ToString(), out tem))
            return tem;
        return null;
    }
}
