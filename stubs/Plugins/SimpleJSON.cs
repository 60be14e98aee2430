// Stand-in for the SimpleJSON library: JSON.Parse reads JSON text into nodes read by key or index; empty
// text (a failed download's) gives null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return string.IsNullOrWhiteSpace(aJSON) ? null : JSONNode.Parse(aJSON);
		}
	}

	/// <summary>
	/// An object, array, string, number, true/false or null. Reading a missing key or index gives an empty
	/// node (Value "" and ToString ""), so chains such as N["a"]["b"] never throw. ToString gives the node
	/// as JSON text (a string node in quotes); Value gives a string or number's own text.
	/// </summary>
	public class JSONNode
	{
		Dictionary<string, JSONNode> fields;
		List<JSONNode> items;
		string text;
		bool isString;

		/// <summary>
		/// The key and index readers have no setter in this stub, while SimpleJSON's node indexers
		/// also take assignment.
		/// </summary>
		public JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return fields != null && key != null && fields.TryGetValue(key, out node) ? node : new JSONNode();
			}
		}

		public JSONNode this[int index]
		{
			get { return items != null && index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
		}

		public string Value
		{
			get { return fields == null && items == null && text != "null" ? text ?? string.Empty : string.Empty; }
		}

		public override string ToString()
		{
			if (fields != null)
			{
				List<string> parts = new List<string>();
				foreach (KeyValuePair<string, JSONNode> field in fields)
					parts.Add(Quote(field.Key) + ":" + field.Value);
				return "{" + string.Join(",", parts) + "}";
			}
			if (items != null)
				return "[" + string.Join(",", items) + "]";
			return isString ? Quote(text) : text ?? string.Empty;
		}

		static string Quote(string s)
		{
			StringBuilder b = new StringBuilder("\"");
			foreach (char c in s)
			{
				if (c == '"' || c == '\\')
					b.Append('\\').Append(c);
				else if (c == '\n')
					b.Append("\\n");
				else if (c == '\r')
					b.Append("\\r");
				else if (c == '\t')
					b.Append("\\t");
				else if (c < ' ')
					b.Append("\\u").Append(((int)c).ToString("x4"));
				else
					b.Append(c);
			}
			return b.Append('"').ToString();
		}

		public static JSONNode Parse(string aJSON)
		{
			int at = 0;
			JSONNode node = ReadValue(aJSON, ref at);
			SkipSpace(aJSON, ref at);
			if (at < aJSON.Length)
				throw new FormatException("JSON: unexpected '" + aJSON[at] + "' at " + at);
			return node;
		}

		static void SkipSpace(string s, ref int at)
		{
			while (at < s.Length && char.IsWhiteSpace(s[at]))
				at++;
		}

		static void Expect(string s, ref int at, char c)
		{
			SkipSpace(s, ref at);
			if (at >= s.Length || s[at] != c)
				throw new FormatException("JSON: expected '" + c + "' at " + at);
			at++;
		}

		static bool Comma(string s, ref int at)
		{
			SkipSpace(s, ref at);
			if (at >= s.Length || s[at] != ',')
				return false;
			at++;
			return true;
		}

		static JSONNode ReadValue(string s, ref int at)
		{
			SkipSpace(s, ref at);
			if (at >= s.Length)
				throw new FormatException("JSON: unexpected end");
			JSONNode node = new JSONNode();
			char c = s[at];
			if (c == '{')
			{
				node.fields = new Dictionary<string, JSONNode>();
				at++;
				SkipSpace(s, ref at);
				if (at < s.Length && s[at] == '}')
				{
					at++;
					return node;
				}
				do
				{
					SkipSpace(s, ref at);
					if (at >= s.Length || s[at] != '"')
						throw new FormatException("JSON: expected a key at " + at);
					string key = ReadString(s, ref at);
					Expect(s, ref at, ':');
					node.fields[key] = ReadValue(s, ref at);
				}
				while (Comma(s, ref at));
				Expect(s, ref at, '}');
			}
			else if (c == '[')
			{
				node.items = new List<JSONNode>();
				at++;
				SkipSpace(s, ref at);
				if (at < s.Length && s[at] == ']')
				{
					at++;
					return node;
				}
				do
				{
					node.items.Add(ReadValue(s, ref at));
				}
				while (Comma(s, ref at));
				Expect(s, ref at, ']');
			}
			else if (c == '"')
			{
				node.text = ReadString(s, ref at);
				node.isString = true;
			}
			else
			{
				int start = at;
				while (at < s.Length && (char.IsLetterOrDigit(s[at]) || s[at] == '-' || s[at] == '+' || s[at] == '.'))
					at++;
				node.text = s.Substring(start, at - start);
				double number;
				if (node.text != "true" && node.text != "false" && node.text != "null"
					&& !double.TryParse(node.text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					throw new FormatException("JSON: bad value '" + node.text + "' at " + start);
			}
			return node;
		}

		static string ReadString(string s, ref int at)
		{
			StringBuilder b = new StringBuilder();
			at++;
			while (at < s.Length && s[at] != '"')
			{
				char c = s[at++];
				if (c != '\\' || at >= s.Length)
				{
					b.Append(c);
					continue;
				}
				char e = s[at++];
				if (e == 'n')
					b.Append('\n');
				else if (e == 'r')
					b.Append('\r');
				else if (e == 't')
					b.Append('\t');
				else if (e == 'b')
					b.Append('\b');
				else if (e == 'f')
					b.Append('\f');
				else if (e == 'u' && at + 4 <= s.Length)
				{
					b.Append((char)int.Parse(s.Substring(at, 4), NumberStyles.HexNumber));
					at += 4;
				}
				else
					b.Append(e);
			}
			if (at >= s.Length)
				throw new FormatException("JSON: unterminated string");
			at++;
			return b.ToString();
		}
	}
}
