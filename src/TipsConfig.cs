/*
 * Picks a random tip string, different from the current one where possible, from a JSON array of
 * strings that is loaded once from a language-specific resource.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Random = UnityEngine.Random;
using UnityEngine;

public class TipsConfig
{
    private static List<string> s_tipsList;
	static string s_path = "configs/Tips_EN";

    public TipsConfig()
    {
    }

	static void ReadConfigFromFile(string path)
	{
		s_tipsList = new List<string>();
		TextAsset file = Resources.Load<TextAsset>(path);
		// On a missing file the error is logged and the list stays empty, so RandomTips then
		// returns curr.
		if (file == null)
		{
			Debug.LogError("获取Tips配置文件失败");
			return; 
		}
		JsonData data = JsonMapper.ToObject(file.text);
		if (data.IsArray)
		{
			for (int i = 0; i < data.Count; ++i)
			{
				JsonData item = data[i];
				if (item.IsString)
				{
					s_tipsList.Add((string)item);
				}
			}
		}
	}

	public static string RandomTips(string curr)
	{
		if (s_tipsList == null)
		{
			switch (AppConfig.language)
			{
				case AppConfig.Language.English:
					s_path = "configs/Tips_EN";
				break;
				case AppConfig.Language.Chinese:
					s_path = "configs/Tips_CN";
				break;
			}
			ReadConfigFromFile(s_path);
		}
		// Works on a copy, so the cached list keeps curr; Remove drops only its first match.
		List<string> tipsList = new List<string>(s_tipsList);
		tipsList.Remove(curr);
		if (tipsList.Count > 0)
		{
			int index = Random.Range(0, tipsList.Count);
			return tipsList[index];
		}
		else
		{
			return curr;
		}
    }
}
