/*
 * Lazily yields the elements of a sequence, keeping only the first element seen for each key the
 * selector returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions {
	public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector) {
		HashSet<TKey> seenKeys = new HashSet<TKey>();
		foreach (TSource element in source) {
			if (seenKeys.Add(keySelector(element))) {
				yield return element;
			}
		}
	}
}
