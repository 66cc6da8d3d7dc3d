// Stand-in for UnityScript.Lang, the UnityScript runtime: the dynamic Array, UnityBuiltins and UnityRuntimeServices.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	// Add(object) and GetEnumerator let XmlSerializer write the elements and read them back.
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public Array() { }

		public Array(int length) { items.AddRange(new object[length]); }

		public static implicit operator Array(string[] values)
		{
			Array a = new Array();
			a.items.AddRange(values);
			return a;
		}

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public int push(object value) { items.Add(value); return items.Count; }

		public void Add(object value) { items.Add(value); }

		public object pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public object shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void splice(int index, int howmany, params object[] values)
		{
			items.RemoveRange(index, howmany);
			items.InsertRange(index, values);
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				result.SetValue(items[i] == null || type.IsInstanceOfType(items[i]) ? items[i] : Convert.ChangeType(items[i], type), i);
			return result;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) { return ((IEnumerable)value).GetEnumerator(); }

		// Writes back only for UnityScript Arrays and value-type arrays; the code passes strings and lists.
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
