/*
 * Fills a UI Text with the localized string for stringKey, on Start or on demand, and swaps in a
 * font from Resources/Fonts when the configured language is Chinese.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[RequireComponent (typeof (Text))]
public class TextAdapter : MonoBehaviour
{
	public Text Text;
	public string stringKey = string.Empty;

	public string chineseFont = string.Empty;

	void Awake()
	{

	}

	void Start () 
	{
		Reset();
	}

	void Update () {
	
	}

	/// <summary>
	/// Does nothing when stringKey is empty or no Text is found; the font swap needs chineseFont
	/// set and the language name, lowercased, equal to "chinese".
	/// </summary>
	public void Reset()
	{
		if(Text == null)
		{
			Text = gameObject.GetComponent<Text>();
		}

		if(Text != null && stringKey != string.Empty)
		{
			if(chineseFont != string.Empty)
			{
				string language = SettingReader.ScriptableObject.Language.ToString().ToLower();
				if(language == "chinese")
				{
					Text.font = Resources.Load<Font>("Fonts/"+chineseFont);
				}
			}

			Debug.Log("LabelAdapter key:"+stringKey);
			Text.text = StringsTemplate.Tem(stringKey).text;
		}
	}

	public void Reset(string newStringKey)
	{
		stringKey = newStringKey;
		Reset(); 
	}
}
