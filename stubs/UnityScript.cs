// Stand-in for the UnityScript/Boo runtime that Unity's converted scripts call:
// UnityScript.Lang.Array, UnityBuiltins.parseInt and Boo's RuntimeServices.op_Addition.
// A small working replacement written from those calls, not the original runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	// A growable list of untyped values, as UnityScript's Array is used by save_load_script.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set => items[index] = value;
		}

		public void Add(object value) => items.Add(value);

		// Puts the value in front of the others.
		public void Unshift(object value) => items.Insert(0, value);

		public void RemoveAt(int index) => items.RemoveAt(index);

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's "+" on untyped operands: here both are turned into text and joined.
		public static string op_Addition(object lhs, object rhs) => Text(lhs) + Text(rhs);

		static string Text(object value) => value is float f
			? f.ToString("G7", CultureInfo.InvariantCulture)
			: Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
