/*
 * Holds one dressup record's string fields and finds every record in msData whose colon-separated
 * key begins with the given key parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DressupTemplate
{
	public string key;

	public string Type;

	public string LocationAdjust;

	public string ResName;

	public string EffectPoint;

	public string EffectName;

	public string HeadIndex;

	public static List<DressupTemplate> Lis(params object[] keys)
	{
		Dic();
		string text = string.Empty;
		foreach (object obj in keys)
		{
			// Keys (3, 1) build "3:1:"; with no keys the prefix is empty and every entry matches.
			text = text + obj.ToString() + ":";
		}
		List<DressupTemplate> list = new List<DressupTemplate>();
		foreach (KeyValuePair<string, DressupTemplate> msDatum in msData)
		{
			// Appending ":" makes matches fall on whole parts, so "3:1" and "3:1:2" match "3:1:"
			// but "3:10" does not.
			if ((msDatum.Key.ToString() + ":").StartsWith(text))
			{
				list.Add(msDatum.Value);
			}
		}
		return list;
	}
}
