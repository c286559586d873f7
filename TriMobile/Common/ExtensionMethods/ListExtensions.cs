/*
 * Null-tolerant iteration helpers, a collect-then-remove filter for ObservableCollection, and
 * typed conversions of non-generic collections that drop items not of the requested type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TriMobile.Common.ExtensionMethods
{
	public static class ListExtensions
	{
		public static void ForEach (this IEnumerable source, Action<object> action)
		{
			if (source != null) {
				foreach (var obj in source)
					action (obj);
			}
		}
		public static void ForEach<T> (this IEnumerable<T> source, Action<T> action)
		{
			if (source != null) {
				foreach (var obj in source)
					action (obj);
			}
		}
		public static void RemoveAll<T>(this ObservableCollection<T> source, Predicate<T> match)
		{
			// Matches are gathered first, because removing from the collection while enumerating
			// it would invalidate the enumerator.
			List<T> toRemove = new List<T>();
			foreach (T obj in source) {
				if (match(obj))
					toRemove.Add(obj);
			}
			toRemove.ForEach(item => source.Remove(item));
		}
		public static List<T> ToNullIfEmpty<T>(this List<T> source)
		{
			if (source == null || !source.Any())
				return null;
			return source;
		}
		public static List<T> ToList<T>(this ICollection source)
		{
			// OfType skips nulls and elements of other types, so the list can be shorter than the
			// source.
			return new List<T>(source.OfType<T>());
		}
		public static T[] ToArray<T>(this ICollection source)
		{
			return source.OfType<T>().ToArray();
		}
	}
}
