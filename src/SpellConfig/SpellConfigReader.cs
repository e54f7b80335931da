/*
 * Loads the spell catalogue from a JSON text resource chosen by the app language, turns each array
 * entry into a Spell, and serves the spells sorted by element then ID, or looked up by ID. Each
 * JSON object maps onto SpellJson, whose optional sub-objects are the small SpellProperty classes;
 * a sub-object missing from the JSON stays null. Spell's constructor copies the plain fields and
 * hands each sub-object to a Parse method. When that sub-object is present, the method records its
 * value and appends a localized SpellDetail row. SpellConfigReader is a lazily created singleton
 * that does all loading and sorting in its constructor, so the first Instance access pays that
 * cost.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SpellConfig
{
    #region DetailJson

    /// <summary>
    /// Base for every property block. extr is passed through unchanged into the matching
    /// SpellDetail.extr.
    /// </summary>
    public class SpellProperty //技能属性
    {
        public string extr;
    }

    public class Damage : SpellProperty
    {
        public int power;
    }

    public class Cure : SpellProperty
    {
        public int power;
    }

    public class Target : SpellProperty //目标类型FRIEND代表有益，ENEMY代表有害
    {
        public string type;
    }

    public class SpellType : SpellProperty//技能类型：攻击/防御
    {
        public SPELL_TYPE type;
    }

    [System.Serializable]
    public class PropertyEnhance : SpellProperty
    {
        public int power;
    }

    public class Duration : SpellProperty //持续回合数
    {
        public int round;
    }

    public class DefenceRatio : SpellProperty //减益百分比
    {
        public float percent;
    }

    public class DefenceCount : SpellProperty //减伤次数
    {
        public int count;
    }

    public class Effect : SpellProperty //附加效果
    {
        public EFFECT_TYPE type;
    }

    public class Element : SpellProperty //元素类型
    {
        public ELEMENT_TYPE type;
    }
    #endregion
    /// <summary>
    /// The shape that LitJson fills from one array entry; field names must match the JSON keys.
    /// scope arrives as a string, which Spell parses into an int.
    /// </summary>
    public class SpellJson
    {
        public int id;
        public string icon;
        public string name;
        public string desc;
        public string scope;

        public Damage damage;
        public Cure cure;
        public Target target;
        public SpellType type;
        public PropertyEnhance  propertyEnhance;
        public Duration duration;
        public DefenceRatio defenceRatio;
        public DefenceCount defenceCount;
        public Effect effect;
        public Element element;
        public string introduction;
    }
    /// <summary>
    /// Display-ready spell built once from a SpellJson. It exposes getters only, so its values are
    /// fixed after construction.
    /// </summary>
    public class Spell
    {

        public Spell(SpellJson data)
        {
            // Captured first because every Parse method below looks up its titles and labels
            // through it. The Spell stays bound to the language that was current at construction.
            language = LanguageConfig.StringOfLanguage.Current;
            m_id = data.id;
            m_name = data.name;
            m_icon = data.icon;
            m_desc = data.desc;
            // element is optional. Without it, m_element keeps the enum's default value and
            // m_eleExtr stays null.
            if(data.element != null)
            {
                m_element = data.element.type;
                m_eleExtr = data.element.extr;
            }
            // scope must be numeric text. int.Parse throws on null or non-numeric input, and
            // nothing here catches the exception.
            m_scope = int.Parse(data.scope);
            m_introduction = data.introduction;
            m_detail = new List<SpellDetail>();
            // These calls fix the row order of detail: damage, cure, target, type, boost,
            // duration, defence ratio, defence count, effect, element. Absent blocks add nothing,
            // so a spell with only damage and element gets two rows.
            ParseDamage(data.damage);
            ParseCure(data.cure);
            ParseTarget(data.target);
            ParseType(data.type);
            ParsePropertyInhance(data.propertyEnhance);
            ParseDuretion(data.duration);
            ParseDefenceRatio(data.defenceRatio);
            ParseDefenceCount(data.defenceCount);
            ParseEffect(data.effect);
            ParseElement(data.element);
        }
        private void ParseDamage(Damage damage)
        {
            if(damage != null)
            {
                // m_power is shared with ParseCure, which runs later, so if both blocks are
                // present the cure value wins. Example: damage 30 and cure 20 leave power at 20.
                m_power = damage.power;
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Damage");
                detail.desc = System.Convert.ToString(damage.power);
                // Each property kind uses one fixed icon name under s_iconPath; damage uses
                // icon_1.
                detail.icon = s_iconPath + "icon_1";
                detail.extr = damage.extr;
                m_detail.Add(detail);
            }
        }
        private void ParseCure(Cure cure)
        {
            if(cure != null)
            {
                m_power = cure.power;
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Healing");
                detail.desc = System.Convert.ToString(cure.power);
                detail.icon = s_iconPath + "icon_2";
                detail.extr = cure.extr;
                m_detail.Add(detail);
            }
        }
        private void ParseTarget(Target target)
        {
            if(target != null)
            {
                m_target = target.type;
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Targets");
                // The raw type string is used as desc untranslated, unlike the enum-backed type,
                // effect and element rows.
                detail.desc = target.type;
                detail.icon = s_iconPath + "icon_3";
                detail.extr = target.extr;
                m_detail.Add(detail);
            }
        }
        /// <summary>
        /// Cached localized type label; it stays empty when the JSON has no type block.
        /// </summary>
        private string m_typeStr = string.Empty;
        private void ParseType(SpellType type)
        {
            if(type != null)
            {
                m_type = type.type;
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("SpellType");
                // TYPE_NONE and any unlisted value both give an empty description, but the row is
                // still added.
                switch (type.type)
                {
                    case SPELL_TYPE.TYPE_NONE:
                        detail.desc = string.Empty;
                        break;
                    case SPELL_TYPE.TYPE_ATTACK:
                        detail.desc = language.GetString("Attack");
                        break;
                    case SPELL_TYPE.TYPE_ASSIST:
                        detail.desc = language.GetString("Assist");
                        break;
                    default:
                        detail.desc = string.Empty;
                        break;
                }
                m_typeStr = detail.desc;
                detail.icon = s_iconPath + "icon_10";
                detail.extr = type.extr;
                m_detail.Add(detail);
            }
        }
        /// <summary>
        /// Only adds a row; the boost power is not stored on the Spell.
        /// </summary>
        private void ParsePropertyInhance(PropertyEnhance enhance)
        {
            if(enhance != null)
            {
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Boost");
                detail.desc = System.Convert.ToString(enhance.power);
                detail.icon = s_iconPath + "icon_4";
                detail.extr = enhance.extr;
                m_detail.Add(detail);
            }
        }
        /// <summary>
        /// m_duration is set only here, so duration stays null when the JSON has no duration block.
        /// </summary>
        private void ParseDuretion(Duration duration)
        {
            if(duration != null)
            {
                m_duration = duration.round;
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("DurationOfRounds");
                detail.desc = language.GetDurationDesc(duration.round);
                detail.icon = s_iconPath + "icon_5";
                detail.extr = duration.extr;
                m_detail.Add(detail);
            }
        }
        private void ParseDefenceRatio(DefenceRatio defence)
        {
            if(defence != null)
            {
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Defence");
                // The percent is shown as given with a % sign appended and is not scaled, so 25
                // becomes "25%" and 0.5 becomes "0.5%".
                detail.desc = string.Format("{0}%", defence.percent);
                detail.icon = s_iconPath + "icon_6";
                detail.extr = defence.extr;
                m_detail.Add(detail);
            }
        }
        private void ParseDefenceCount(DefenceCount defence)
        {
            if(defence != null)
            {
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("DefenceCounts");
                detail.desc = string.Format("{0}", defence.count);
                detail.icon = s_iconPath + "icon_7";
                detail.extr = defence.extr;
                m_detail.Add(detail);
            }
        }
        /// <summary>
        /// The effect type only becomes a display row; no field keeps it.
        /// </summary>
        private void ParseEffect(Effect effect)
        {
            if(effect != null)
            {
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("Effects");
                switch (effect.type)
                {
                    case EFFECT_TYPE.EFFECT_NONE:
                        detail.desc = string.Empty;
                        break;
                    case EFFECT_TYPE.EFFECT_BACK:
                        detail.desc = language.GetString("KnockBack");
                        break;
                    case EFFECT_TYPE.EFFECT_INJURY:
                        detail.desc = language.GetString("Injured");
                        break;
                    case EFFECT_TYPE.EFFECT_STEALTH:
                        detail.desc = language.GetString("Invisibility");
                        break;
                    default:
                        detail.desc = string.Empty;
                        break;
                }
                detail.icon = s_iconPath + "icon_8";
                detail.extr = effect.extr;
                m_detail.Add(detail);
            }
        }

        /// <summary>
        /// Cached localized element label. m_element itself is set in the constructor; ParseElement
        /// only adds the text and the row.
        /// </summary>
        private string m_elementStr = string.Empty;
        private void ParseElement(Element element)
        {
            if(element != null)
            {
                SpellDetail detail;
                detail = new SpellDetail();
                detail.title = language.GetString("ElementType");
                switch (element.type)
                {
                    case ELEMENT_TYPE.ELEMENT_NONE:
                        detail.desc = string.Empty;
                        break;
                    case ELEMENT_TYPE.ELEMENT_FIRE:
                        detail.desc = language.GetString("Fire");
                        break;
                    case ELEMENT_TYPE.ELEMENT_ICE:
                        detail.desc = language.GetString("Ice");
                        break;
                    case ELEMENT_TYPE.ELEMENT_ELECTRIC:
                        detail.desc = language.GetString("Electric");
                        break;
                    case ELEMENT_TYPE.ELEMENT_HOLY:
                        detail.desc = language.GetString("Divine");
                        break;
                    case ELEMENT_TYPE.ELEMENT_DARK:
                        detail.desc = language.GetString("Dark");
                        break;
                    default:
                        detail.desc = string.Empty;
                        break;
                }
                m_elementStr = detail.desc;
                detail.icon = s_iconPath + "icon_9";
                detail.extr = element.extr;
                m_detail.Add(detail);
            }
        }

        #region property
        public int id { get { return m_id; } }
        public int scope { get { return m_scope; } }
        public string name { get { return m_name; } }
        public string desc { get { return m_desc; } }
        public string icon { get { return m_icon; } }
        public List<SpellDetail> detail { get { return m_detail; } }
        public string introduction { get { return m_introduction; } }
        /// <summary>
        /// Null means neither a damage nor a cure block was given.
        /// </summary>
        public int? power { get { return m_power; } }
        public int? duration { get { return m_duration; } }
        public string target { get { return m_target; } }
        public SPELL_TYPE type { get { return m_type; } }
        public ELEMENT_TYPE element { get { return m_element; } }
        public string elementExtr { get { return m_eleExtr; } }
        public string elementStr { get { return m_elementStr; } }
        public string typeStr { get { return m_typeStr; } }
        #endregion

        #region field
        private int m_id;
        private string m_name;
        private string m_icon;
        private string m_desc;
        private int m_scope;
        private List<SpellDetail> m_detail;
        private int? m_power;
        private int? m_duration;
        private string m_introduction;
        private string m_target;
        private ELEMENT_TYPE m_element;
        private string m_eleExtr;
        private SPELL_TYPE m_type;
        private static string s_iconPath = "pictures/SpellDetailIcon/";
        private LanguageConfig.StringOfLanguage language;
        #endregion
    }
    /// <summary>
    /// The reader also serves as the comparer for sorting its own list.
    /// </summary>
    public class SpellConfigReader : IComparer<Spell>
    {
        #region singleton
        private SpellConfigReader()
        {
            m_spells = new List<Spell>();
            m_spellsByID = new Dictionary<int, Spell>();
            // Any other language leaves s_configPath at its default "configs/AllSpells". The path
            // is read only here, so changing the language after the first Instance access does not
            // reload anything.
            switch (AppConfig.language)
            {
                case AppConfig.Language.English:
                    s_configPath = "configs/AllSpells_EN";
                    break;
                case AppConfig.Language.Chinese:
                    s_configPath = "configs/AllSpells_CN";
                    break;
            }

            LoadSpellsFromFile(s_configPath);
            // Sorting runs after loading. spells returns the sorted list, while the lookup
            // dictionary is unaffected.
            SortSpellsByElement();
        }
        public static SpellConfigReader Instance
        {
            get
            {
                // Built on first access; s_instance is not assigned anywhere else, so the same
                // reader is returned afterwards.
                if (s_instance == null)
                {
                    s_instance = new SpellConfigReader();
                }
                return s_instance;
            }
        }
        private static SpellConfigReader s_instance;
        #endregion
        private static string s_configPath = "configs/AllSpells";

        #region extern
        //获取技能
        public Spell GetSpellByID(int spellID)
        {
            // An unknown ID returns null rather than throwing.
            if (m_spellsByID.ContainsKey(spellID))
            {
                return m_spellsByID[spellID];
            }
            else
            {
                return null;
            }
        }
        public int Compare(Spell x, Spell y)
        {
            // Orders by element enum value first, then by id. Example: two spells of the same
            // element with ids 10001 and 10005 give -4, so 10001 sorts first.
            int result = x.element - y.element;
            if(result != 0)
            {
                return result;
            }
            return x.id - y.id;
        }
        #endregion
        #region property
        public List<Spell> spells { get { return m_spells; } }
        #endregion
        #region private function
        private void LoadSpellsFromFile(string path)
        {
            // A missing resource is skipped without any message, which leaves both collections
            // empty.
            TextAsset file = Resources.Load<TextAsset>(path);
            if (file != null)
            {
                LoadSpellsFromString(file.text);
            }
        }
        private void LoadSpellsFromString(string strConfig)
        {
            JsonData data = JsonMapper.ToObject(strConfig);
            // Only an array root is read; any other root yields no spells.
            if (data.IsArray)
            {
                for (int i = 0; i < data.Count; ++i)
                {
                    JsonData item = data[i];
                    // Each item is serialized back to text and mapped into SpellJson, so LitJson
                    // fills the typed fields and the nested property objects.
                    SpellJson json = JsonMapper.ToObject<SpellJson>(item.ToJson());
                    Spell spell = new Spell(json);
                    m_spells.Add(spell);
                    // Indexer assignment: a repeated id replaces the earlier Spell in the
                    // dictionary, while both Spells stay in m_spells.
                    m_spellsByID[json.id] = spell;
                }
            }
        }
        private void SortSpellsByElement()
        {
            // List.Sort is not stable, but Compare returns 0 only when element and id are both
            // equal.
            m_spells.Sort(this);
        }
        #endregion
        #region fields
        private List<Spell> m_spells;
        private Dictionary<int, Spell> m_spellsByID;
        #endregion
    }
}
