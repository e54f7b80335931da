/*
 * Reads the configs/LoginAward JSON resource as a list of per-day entries and caches it
 * statically. CheckinList parses only when the cache is null or empty, so an empty file is parsed
 * again on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CheckinConfig
{
    public class CheckinClass
    {
        public int day;
        public int t1;
        public int n1;
        public int t2;
        public int n2;
    }   

    private static string s_configPath = "configs/LoginAward";
    public static List<CheckinClass> checkinList;

    public static List<CheckinClass> ToCheckinClass()
    {
        TextAsset config = (TextAsset)Resources.Load(s_configPath);
        checkinList = JsonMapper.ToObject<List<CheckinClass>>(config.text);
        return checkinList;
    }
    
    public static List<CheckinClass> CheckinList()
    {
        if (checkinList == null || checkinList.Count == 0)
        {
            return ToCheckinClass();
        }
        return checkinList;
    }
}
