/*
 * Loads buff descriptions from the configs/BuffDescCN JSON resource into a dictionary keyed by id
 * and caches it in a public static field. GetBuffDic loads on first use, and again whenever the
 * cached dictionary is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;

public class BuffDescConfig
{
    public class BuffClass
    {
        public int id;
        public string name;
        public string desc;
    }   

    private static string s_configPath = "configs/BuffDescCN";
    public static Dictionary<int, BuffClass> buffDic;

    public static Dictionary<int, BuffClass> ToBuffClass()
    {
        TextAsset config = (TextAsset)Resources.Load(s_configPath);
        List<BuffClass> buffList = JsonMapper.ToObject<List<BuffClass>>(config.text);
        // ToDictionary throws if two entries share an id.
        buffDic = buffList.ToDictionary(item => item.id, item => item);
        return buffDic;
    }
    
    public static Dictionary<int, BuffClass> GetBuffDic()
    {
        if (buffDic == null || buffDic.Count == 0)
        {
            return ToBuffClass();
        }
        return buffDic;
    }
}
