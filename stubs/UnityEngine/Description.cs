// Stand-in for Unity's scene and prefab assets: builds objects from a plain text description.
// One line an object or a component, nested by tabs (or two spaces a level):
//   Name [pos=x,y,z] [active=false] [tag=T]      an object; deeper lines belong to it
//   +Type field=value list=a|b|c arr[3] ...       a component of the object above, with its inspector values
// A value is a number, true/false, text (in quotes when it holds spaces), x,y,z for a Vector3, r,g,b[,a] for a Color,
// a Resources path for an asset (TextAsset, Texture2D, AudioClip, a prefab GameObject), or ^Path/In/File for an object
// of the same description. `field[n]` gives an array field n elements. Then every null public field of an engine or
// UI type gets a placeholder child object named after it (`field[i]` for array elements), as the inspector's
// references would have been; `rows[n]` of a [Serializable] game class gives n rows, each an object `rows[i]` holding
// its placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Description
	{
		class Pending { public Component comp; public List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>(); }

		public static List<GameObject> Build(string text, bool asset)
		{
			bool was = Engine.CreatingAsset;
			Engine.CreatingAsset = asset;
			try
			{
				return BuildInner(text, asset);
			}
			finally
			{
				Engine.CreatingAsset = was;
			}
		}

		static List<GameObject> BuildInner(string text, bool asset)
		{
			List<GameObject> roots = new List<GameObject>();
			List<GameObject> stack = new List<GameObject>();
			List<Pending> pending = new List<Pending>();
			foreach (string raw in text.Replace("\r", "").Split('\n'))
			{
				string trimmed = raw.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#"))
					continue;
				int depth = 0;
				for (int i = 0; i < raw.Length && (raw[i] == '\t' || raw[i] == ' '); i++)
					depth += raw[i] == '\t' ? 2 : 1;
				depth /= 2;
				List<string> tokens = Tokens(trimmed);
				if (tokens[0].StartsWith("+"))
				{
					GameObject owner = stack[depth - 1];
					Pending p = new Pending { comp = Engine.AddComponent(owner, Engine.FindType(tokens[0].Substring(1)), false) };
					foreach (string tok in tokens.Skip(1))
					{
						int eq = tok.IndexOf('=');
						p.values.Add(eq < 0 ? new KeyValuePair<string, string>(tok, null) : new KeyValuePair<string, string>(tok.Substring(0, eq), Unquote(tok.Substring(eq + 1))));
					}
					pending.Add(p);
					continue;
				}
				GameObject go = new GameObject(tokens[0], asset);
				foreach (string tok in tokens.Skip(1))
				{
					string[] kv = tok.Split(new[] { '=' }, 2);
					if (kv[0] == "pos")
						go.transform.localPosition = (Vector3)Convert(kv[1], typeof(Vector3), null);
					else if (kv[0] == "active")
						go.activeSelfFlag = kv[1] == "true";
					else if (kv[0] == "tag")
						go.tag = kv[1];
				}
				if (depth == 0)
					roots.Add(go);
				else
					go.transform.Attach(stack[depth - 1].transform);
				if (stack.Count > depth)
					stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			foreach (Pending p in pending)
				foreach (KeyValuePair<string, string> kv in p.values)
					Assign(p.comp, kv.Key, kv.Value, roots);
			foreach (Pending p in pending)
				Placeholders(p.comp, asset);
			return roots;
		}

		static List<string> Tokens(string line)
		{
			List<string> list = new List<string>();
			foreach (Match m in Regex.Matches(line, "(?:[^\\s\"]+|\"[^\"]*\")+"))
				list.Add(m.Value);
			return list;
		}

		static string Unquote(string v) { return v.Length >= 2 && v.StartsWith("\"") && v.EndsWith("\"") ? v.Substring(1, v.Length - 2) : v.Replace("\"", ""); }

		static MemberInfo Member(Type t, string name)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			return (MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
		}

		static void Assign(Component comp, string key, string value, List<GameObject> roots)
		{
			Match arr = Regex.Match(key, "^(\\w+)\\[(\\d+)\\]$");
			string name = arr.Success ? arr.Groups[1].Value : key;
			MemberInfo m = Member(comp.GetType(), name);
			if (m == null)
				throw new ArgumentException(comp.GetType().Name + " has no field " + name);
			Type type = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			object v;
			if (arr.Success)
				v = System.Array.CreateInstance(type.GetElementType(), int.Parse(arr.Groups[2].Value));
			else if (type.IsArray)
			{
				string[] parts = value.Length == 0 ? new string[0] : value.Split('|');
				System.Array a = System.Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
					a.SetValue(Convert(parts[i], type.GetElementType(), roots), i);
				v = a;
			}
			else
				v = Convert(value, type, roots);
			if (m is FieldInfo)
				((FieldInfo)m).SetValue(comp, v);
			else
				((PropertyInfo)m).SetValue(comp, v);
		}

		static object Convert(string v, Type type, List<GameObject> roots)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			if (type == typeof(string))
				return v;
			if (type == typeof(bool))
				return v == "true" || v == "1";
			if (type.IsEnum)
				return Enum.Parse(type, v);
			if (type == typeof(Vector3) || type == typeof(Color))
			{
				float[] f = v.Split(',').Select(s => float.Parse(s, ci)).ToArray();
				if (type == typeof(Color))
					return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
				return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			}
			if (v.StartsWith("^"))
			{
				GameObject target = null;
				string[] parts = v.Substring(1).Split(new[] { '/' }, 2);
				foreach (GameObject r in roots)
					if (r.name == parts[0])
						target = parts.Length == 1 ? r : r.transform.Find(parts[1]).gameObject;
				if (type == typeof(GameObject))
					return target;
				return target.GetComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = Resources.Load(v, type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
				if (o == null)
					throw new ArgumentException("no resource " + v);
				return typeof(Component).IsAssignableFrom(type) ? ((GameObject)o).GetComponent(type) : o;
			}
			return System.Convert.ChangeType(v, type, ci);
		}

		static bool EngineOrUI(Type t) { return t.Assembly == typeof(Engine).Assembly && typeof(Object).IsAssignableFrom(t); }

		static void Placeholders(Component comp, bool asset) { Placeholders(comp, comp.transform, asset); }

		// A game class marked [Serializable] (a row of an inspector list, such as MatchEarnings' TableDetails)
		// is filled like a component, its placeholders under an object named after its element.
		static bool Nested(Type t) { return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly; }

		static void Placeholders(object target, Transform owner, bool asset)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsNotSerialized)
					continue;
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				object current = f.GetValue(target);
				System.Array rows = current as System.Array;
				if (rows != null && Nested(t))
					for (int i = 0; i < rows.Length; i++)
						if (rows.GetValue(i) == null)
						{
							object row = Activator.CreateInstance(t);
							GameObject holder = new GameObject(f.Name + "[" + i + "]", asset);
							holder.transform.Attach(owner);
							Placeholders(row, holder.transform, asset);
							rows.SetValue(row, i);
						}
				if (!EngineOrUI(t))
					continue;
				if (f.FieldType.IsArray)
				{
					System.Array a = current as System.Array;
					if (a == null)
						f.SetValue(target, a = System.Array.CreateInstance(t, 0));
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) == null)
							a.SetValue(Placeholder(owner, f.Name + "[" + i + "]", t, asset), i);
				}
				else if (current == null || (current is Object && (Object)current == null))
					f.SetValue(target, Placeholder(owner, f.Name, t, asset));
			}
		}

		static object Placeholder(Transform owner, string name, Type t, bool asset)
		{
			if (t == typeof(Texture2D) || t == typeof(Texture))
				return new Texture2D(4, 4);
			if (t == typeof(Material))
				return new Material();
			if (t == typeof(AudioClip))
				return new AudioClip { name = name };
			if (t == typeof(TextAsset))
				return null;
			GameObject go = new GameObject(name, asset);
			go.transform.Attach(owner);
			if (t == typeof(GameObject))
				return go;
			if (t == typeof(Transform))
				return go.transform;
			if (t.IsAbstract)
				return null;
			return Engine.AddComponent(go, t, false);
		}
	}
}
