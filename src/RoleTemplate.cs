/*
 * Defines the per-role fields and the same Lis/Tem lookups as MessageTemplate over a static msData
 * table filled by Dic(); both lookups call Dic() first, so either may be called before any
 * explicit setup.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public partial class RoleTemplate
{
    public string key;
    public string Icon;
    public string PrefabPathName;
    public string LockType;
    public bool IsLocked;
    public bool CanGetFree;
    public int Costed;

    protected static Dictionary<string, RoleTemplate> msData = new Dictionary<string, RoleTemplate>();
    protected static bool msIsInit = false;
    // 获得List
    public static List<RoleTemplate> Lis(params object[] keys)
    {
        Dic();
        string temKey = string.Empty;
        foreach (var key in keys)
        {
            // Lis(1001) builds "1001:" and matches only the "1001" entry, since each entry key is
            // compared with a ':' appended; Lis() matches all four roles.
            temKey += key.ToString() + ":";
        }
        List<RoleTemplate> li = new List<RoleTemplate>();
        foreach (var entry in msData)
        {
            if ((entry.Key.ToString() + ":").StartsWith(temKey))
            {
                li.Add(entry.Value);
            }
        }
        return li;
    }
    // 获得Template
    public static RoleTemplate Tem(params object[] keys)
    {
        Dic();
        StringBuilder temKey = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                temKey.Append(":").Append(keys[i].ToString());
            }
        }
        RoleTemplate tem;
        // Returns null for an unknown role key.
        if (msData.TryGetValue(temKey.ToString(), out tem))
            return tem;
        return null;
    }
}
