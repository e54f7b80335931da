/*
 * Holds a key-to-string table for each language, loaded from a JSON object resource. The CN and EN
 * properties create one instance per language on first use and keep it in a static field. Current
 * chooses between them from AppConfig.language on every access, so GetLanguageString follows a
 * language switch without reloading anything. A missing key yields an empty string.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace LanguageConfig
{
	//分语言的字符串数据存储
	public class StringOfLanguage
	{
	    private Dictionary<string, string> m_dictionary;
        private static StringOfLanguage s_chinese = null;
        private static StringOfLanguage s_english = null;
        private static StringOfLanguage s_current = null;
	    private AppConfig.Language m_language = AppConfig.Language.Chinese;
        
	    public StringOfLanguage(AppConfig.Language language)
	    {
	        m_language = language;
	        m_dictionary = new Dictionary<string, string>();
	        string path = string.Empty;
	        switch (language)
	        {
	            case AppConfig.Language.English:
	                path = "configs/Language_EN";
	                break;
	            case AppConfig.Language.Chinese:
	                path = "configs/Language_CN";
	                break;
	            default:
	                break;
	        }
	        // If Resources.Load returns null, the table stays empty and every lookup returns an
	        // empty string.
	        LoadStringFromFile(path);
	    }
	    private void LoadStringFromFile(string path)
	    {
	        TextAsset config = Resources.Load<TextAsset>(path);
	        if (config != null && config.text != null)
	        {
	            JsonData jsonData = JsonMapper.ToObject(config.text);
	            foreach ( string key in jsonData.Keys)
	            {
	                // Every value must be a JSON string for this cast to succeed.
	                m_dictionary[key] = (string)(jsonData[key]);
	            }
	        }
	    }
	    public string GetString(string key)
	    {
	        if (m_dictionary.ContainsKey(key))
	        {
	            return m_dictionary[key];
	        }
	        return string.Empty; 
	    }
	    public string GetDurationDesc(int nRound)
	    {
	        string resultDesc = string.Empty;
	        switch (m_language)
	        {
	            case AppConfig.Language.English:
	                // The s is added only above one: 1 gives "1 round", 3 gives "3 rounds", and 0
	                // gives "0 round".
	                resultDesc = string.Format("{0} round{1}", nRound, nRound > 1 ? "s" : string.Empty);
	                break;
	            case AppConfig.Language.Chinese:
	                // The Chinese form has no plural, so only the number changes.
	                resultDesc = string.Format("{0}回合", nRound);
	                break;
	            default:
	                break;
	        }
	        return resultDesc;
	    }
	    /// <summary>
	    /// Created on first access and then reused for the life of the process.
	    /// </summary>
	    private static StringOfLanguage CN
        {
            get
            {
                if (s_chinese == null)
                {
                    s_chinese = new StringOfLanguage(AppConfig.Language.Chinese);
                }
                return s_chinese;
            }
        }
	    private static StringOfLanguage EN
        {
            get
            {
                if (s_english == null)
                {
                    s_english = new StringOfLanguage(AppConfig.Language.English);
                }
                return s_english;
            }
        }
        
        public static StringOfLanguage GetLanguageConfig(AppConfig.Language language)
	    {
	        StringOfLanguage result = null;
	        switch (language)
	        {
	            case AppConfig.Language.English:
	                result = EN;
	                break;
	            case AppConfig.Language.Chinese:
	                result = CN;
	                break;
	            default:
	                break;
	        }
	        return result;
	    }
	    
	    public static StringOfLanguage Current
        {
            get
            {
               // Resolved on every access rather than cached, so the result follows the current
               // AppConfig.language; s_current only records the last result.
               s_current = GetLanguageConfig(AppConfig.language);
               return s_current;
            }
        }

        public static string GetLanguageString(string key)
        {
            return Current.GetString(key);
        }
	}
}
