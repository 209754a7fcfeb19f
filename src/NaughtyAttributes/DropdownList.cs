/*
 * Keeps ordered display-name and value pairs, filled by Add and read by enumeration. Values are
 * stored as object, so lists of any T share one pair type. Duplicate names are kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NaughtyAttributes
{
	public class DropdownList<T> : IDropdownList, IEnumerable<KeyValuePair<string, object>>
	{
		private List<KeyValuePair<string, object>> values;

		public DropdownList()
		{
			values = new List<KeyValuePair<string, object>>();
		}

		public void Add(string displayName, T value)
		{
			values.Add(new KeyValuePair<string, object>(displayName, value));
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Copies each pair in order into a new list, letting a typed list stand where
		/// DropdownList&lt;object&gt; is expected.
		/// </summary>
		public static explicit operator DropdownList<object>(DropdownList<T> target)
		{
			DropdownList<object> newDropdownList = new DropdownList<object>();
			foreach (KeyValuePair<string, object> pair in target)
			{
				newDropdownList.Add(pair.Key, pair.Value);
			}

			return newDropdownList;
		}
	}
}
