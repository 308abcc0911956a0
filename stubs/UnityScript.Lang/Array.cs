// Replacement for UnityScript.Lang.Array (UnityScript's growable Array): small working version written from the game's calls.
using System;
using System.Collections;
using System.Text;

namespace UnityScript.Lang
{
	// A growable list of objects. Like CollectionBase it has no public Contains: only IList.Contains.
	[Serializable]
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		// Starts with that many empty (null) slots, as UnityScript's Array does.
		public Array(int capacity) : base(capacity)
		{
			length = capacity;
		}

		// Copies the items of a collection.
		public Array(IEnumerable collection)
		{
			if (collection != null)
				foreach (object item in collection)
					InnerList.Add(item);
		}

		public Array(params object[] items)
		{
			if (items == null)
				return;
			// A single list or array argument gives its items, not itself.
			if (items.Length == 1 && items[0] is ICollection && !(items[0] is IDictionary))
			{
				foreach (object item in (ICollection)items[0])
					InnerList.Add(item);
				return;
			}
			InnerList.AddRange(items);
		}

		public static implicit operator Array(System.Array array)
		{
			return array == null ? null : new Array((IEnumerable)array);
		}

		public int length
		{
			get { return InnerList.Count; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("length");
				if (value < InnerList.Count)
					InnerList.RemoveRange(value, InnerList.Count - value);
				while (InnerList.Count < value)
					InnerList.Add(null);
			}
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				// Setting past the end grows the array, as in JavaScript.
				if (index >= InnerList.Count)
					length = index + 1;
				InnerList[index] = value;
			}
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		// Appends a value and returns the new length.
		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		// Removes and returns the last item (null when empty).
		public object Pop()
		{
			int n = InnerList.Count;
			if (n == 0)
				return null;
			object last = InnerList[n - 1];
			InnerList.RemoveAt(n - 1);
			return last;
		}

		// Removes and returns the first item (null when empty).
		public object Shift()
		{
			if (InnerList.Count == 0)
				return null;
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}

		// A new Array: these items, then the items of value, then each extra item (collections give their items).
		public Array Concat(ICollection value, params object[] items)
		{
			Array result = new Array((IEnumerable)InnerList);
			if (value != null)
				result.InnerList.AddRange(value);
			if (items != null)
			{
				foreach (object item in items)
				{
					ICollection c = item as ICollection;
					if (c != null && !(item is string))
						result.InnerList.AddRange(c);
					else
						result.InnerList.Add(item);
				}
			}
			return result;
		}

		public string Join(string seperator)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < InnerList.Count; i++)
			{
				if (i > 0)
					sb.Append(seperator);
				object item = InnerList[i];
				if (item != null)
					sb.Append(item.ToString());
			}
			return sb.ToString();
		}

		// A typed System.Array holding these items converted to the element type.
		public System.Array ToBuiltin(Type type)
		{
			return Boo.Lang.Runtime.RuntimeServices.ToTypedArray(InnerList, type);
		}

		public override string ToString()
		{
			return Join(",");
		}
	}
}
