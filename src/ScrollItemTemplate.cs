/*
 * Holds one item template's settings in public fields, and gets the templates whose stored keys
 * begin with given colon-separated segments.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public partial class ScrollItemTemplate
{
	public string key;
	public string Type;
	public bool CanDrag;
	public bool IsPaintbrush;
	public string Icon;
	public string IconDrag;
	public string Offset;
	public string Collision;
	public string CollisionIcon;
	public string Gift;
	public bool CanMultipleChoice;
	public string LockType;
	public bool IsLocked;
	public bool CanGetFree;
	public int Costed;
	public string LevelCondition;

	public ScrollItemTemplate()
	{
	}

	public static List<ScrollItemTemplate> Lis(params object[] keys)
	{
		Dic();
		string key = string.Empty;
		foreach(var item in keys)
		{
			key = key + item.ToString() + ":";
		}
		var result = new List<ScrollItemTemplate>();
		foreach (var item in msData)
		{
			// The ':' on both sides makes matches whole segments: keys ("a", 3) give "a:3:", which
			// matches "a:3" and "a:3:b" but not "a:30". With no keys every entry matches.
			if ((item.Key.ToString() + ":").StartsWith(key))
				result.Add(item.Value);
		}

		return result;
	}
}
