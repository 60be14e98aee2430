// Stand-in for the Boo runtime (Boo.Lang) that UnityScript code compiles against: Hash and RuntimeServices' loose operators.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	/// <summary>UnityScript's hash literal type: a plain Hashtable.</summary>
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Loose equality of boxed values: numbers of any type are equal when their values are
		/// (1 == 1.0f), a string that reads as a number equals that number ("2" == 2), and anything else
		/// uses Equals.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
				return lhs == rhs;
			double a, b;
			if (AsNumber(lhs, out a) && AsNumber(rhs, out b) && (IsNumber(lhs) || IsNumber(rhs)))
				return a == b;
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long
				|| o is ulong || o is float || o is double || o is decimal;
		}

		static bool AsNumber(object o, out double value)
		{
			value = 0;
			if (IsNumber(o))
			{
				value = Convert.ToDouble(o, CultureInfo.InvariantCulture);
				return true;
			}
			return o is string && double.TryParse((string)o, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
	}
}
