/*
 * Loads hero definitions, including attributes and skill text, from a JSON resource chosen by
 * AppConfig.language, and caches the list statically. HeroConfigList parses on first use or when
 * the cache is empty; otherwise it returns the cached list, so a later language change does not
 * reload it.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class HeroListConfig
{
    public class AtrriClass
    {
        public float hp;
        public float power;
        public float speed;
    }

    public class HeroConfigClass
    {
        public int id;
        public string name;
        public AtrriClass attribute;
        public int getcondition;
        public int adstime;
        public int costgold;
        public int checkin;
        public int skillid;
        public string skillname;
        public string skilldesc;
        public int curProgress;
        public bool isUnlock;
    }   

    private static string s_configPath = "configs/heroAttriCN";
    public static List<HeroConfigClass> heroConfigList;

    public static List<HeroConfigClass> ToHeroClass()
    {
        // The path is reset on every load, so the file follows AppConfig.language at the time of
        // the call; with no AppConfig instance that language is Chinese.
        if (AppConfig.language == AppConfig.Language.English)
        {
            s_configPath = "configs/heroAttriEN";
        }
        else
        {
            s_configPath = "configs/heroAttriCN";
        }
        TextAsset config = (TextAsset)Resources.Load(s_configPath);
        List<HeroConfigClass> tmplist  = JsonMapper.ToObject<List<HeroConfigClass>>(config.text);
        heroConfigList = tmplist;
        return tmplist;
    }
    
    public static List<HeroConfigClass> HeroConfigList()
    {
        if (heroConfigList == null || heroConfigList.Count == 0)
        {
            return ToHeroClass();
        }
        return heroConfigList;
    }
}
