/*
 * Holds one keyed text entry and offers two lookups over the static msData table that Dic() fills:
 * Tem for an exact colon-joined key, Lis for all entries under a key prefix.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public partial class MessageTemplate
{
    public string key;
    public string Text;

    protected static Dictionary<string, MessageTemplate> msData = new Dictionary<string, MessageTemplate>();
    protected static bool msIsInit = false;
    // 获得List
    public static List<MessageTemplate> Lis(params object[] keys)
    {
        Dic();
        string temKey = string.Empty;
        foreach (var key in keys)
        {
            // Each key gets a trailing ':', and entry keys get one too, so Lis("notifi") builds
            // "notifi:" and matches "notifi:nextday" but not a key like "notification:x"; no keys
            // gives "" and matches every entry.
            temKey += key.ToString() + ":";
        }
        List<MessageTemplate> li = new List<MessageTemplate>();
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
    public static MessageTemplate Tem(params object[] keys)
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
        MessageTemplate tem;
        // An absent key yields null, not an exception.
        if (msData.TryGetValue(temKey.ToString(), out tem))
            return tem;
        return null;
    }
}
