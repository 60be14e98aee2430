// Stand-in for UnityScript's dynamic Array (UnityScript.Lang.Array): a growable list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public Array(params object[] values)
		{
			items.AddRange(values);
		}

		/// <summary>A built-in array (such as string.Split's result) converts to a dynamic array of its items.</summary>
		public static implicit operator Array(System.Array values)
		{
			Array array = new Array();
			foreach (object value in values)
				array.items.Add(value);
			return array;
		}

		public int length
		{
			get { return items.Count; }
		}

		/// <summary>Setting an index past the end grows the array, filling the gap with null.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		/// <summary>Removes count items from index on (fewer if the array ends first).</summary>
		public void Splice(int index, int count)
		{
			items.RemoveRange(index, System.Math.Min(count, items.Count - index));
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}

		public void Reverse()
		{
			items.Reverse();
		}

		public string Join(string separator)
		{
			return string.Join(separator, items);
		}
	}
}
