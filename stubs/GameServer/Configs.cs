// Stand-in for the game server's config tables: reads the same JSON files as the client from src/Resources/configs.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
    public class HeroDef
    {
        public int id, hp, power, speed, condition, adsTimes, costGold, checkinDays;
        public string name;
    }

    public class SpellDef
    {
        public int id, scope, damage, cure, duration, defencePercent, effect, element;
        public bool friendly;
    }

    public class CheckinDay { public int t1, n1, t2, n2; }

    /// <summary>Unlock conditions as the hero list shows them (getcondition).</summary>
    public static class Unlock { public const int Owned = 0, Chest = 1, Ads = 2, Gold = 3, Checkin = 4; }

    /// <summary>Spell effect types as SpellConfig.EFFECT_TYPE numbers them.</summary>
    public static class Effect { public const int Back = 1, Injury = 2, Stealth = 3; }

    public class Configs
    {
        public List<HeroDef> Heroes = new List<HeroDef>();
        public Dictionary<int, SpellDef> Spells = new Dictionary<int, SpellDef>();
        public List<CheckinDay> Checkin = new List<CheckinDay>();

        public static Configs Load()
        {
            string dir = FindConfigDir();
            var c = new Configs();
            foreach (JsonData h in Read(dir, "heroAttriEN.json"))
            {
                JsonData a = h["attribute"];
                c.Heroes.Add(new HeroDef
                {
                    id = Int(h, "id"), name = (string)h["name"], hp = Int(a, "hp"), power = Int(a, "power"), speed = Int(a, "speed"),
                    condition = Int(h, "getcondition"), adsTimes = Int(h, "adstime"), costGold = Int(h, "costgold"), checkinDays = Int(h, "checkin"),
                });
            }
            foreach (JsonData s in Read(dir, "AllSpells_EN.json"))
            {
                var d = new SpellDef { id = Int(s, "id"), scope = int.Parse((string)s["scope"]) };
                d.damage = Sub(s, "damage", "power");
                d.cure = Sub(s, "cure", "power");
                d.duration = Sub(s, "duration", "round");
                d.defencePercent = Sub(s, "defenceRatio", "percent");
                d.effect = Sub(s, "effect", "type");
                d.element = Sub(s, "element", "type");
                d.friendly = Has(s, "target") && (string)s["target"]["type"] == "FRIEND";
                c.Spells[d.id] = d;
            }
            foreach (JsonData d in Read(dir, "LoginAward.json"))
                c.Checkin.Add(new CheckinDay { t1 = Int(d, "t1"), n1 = Int(d, "n1"), t2 = Int(d, "t2"), n2 = Int(d, "n2") });
            return c;
        }

        public HeroDef Hero(int id) => Heroes.Find(h => h.id == id);

        /// <summary>Walks up from the program's folder (then from the working folder) to the one holding src/.</summary>
        internal static string Dir { get { return s_dir ?? (s_dir = FindConfigDir()); } }
        static string s_dir;
        static string FindConfigDir()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "src", "Resources", "configs");
                    if (Directory.Exists(p)) return p;
                }
            throw new DirectoryNotFoundException("src/Resources/configs not found above " + AppContext.BaseDirectory);
        }

        static JsonData Read(string dir, string file) => JsonMapper.ToObject(File.ReadAllText(Path.Combine(dir, file)));
        static bool Has(JsonData o, string key) => o.IsObject && o.ContainsKey(key) && o[key] != null;
        static int Int(JsonData o, string key) => Has(o, key) ? (o[key].IsDouble ? (int)(double)o[key] : (int)o[key]) : 0;
        static int Sub(JsonData o, string block, string key) => Has(o, block) ? Int(o[block], key) : 0;
    }
}
