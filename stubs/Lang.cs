// Stand-in for the UnityScript and Boo runtimes that the engine ships and joc.cs calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// UnityScript's Array also has Push, Pop and more members, which are left out here.
	/// </summary>
	public class Array
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value) { items.Add(value); }

		public void RemoveAt(int index) { items.RemoveAt(index); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value); }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }

		public static int UnboxInt32(object value) { return (int)value; }
	}
}
