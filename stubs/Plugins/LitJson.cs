// Stands in for LitJson: JsonData, JsonMapper (reflection over public fields/properties), JsonWriter; plus the JSON text reader/writer the other plug-ins share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace LitJson
{
	public class JsonException : Exception
	{
		public JsonException(string message) : base(message) { }
	}

	public class JsonData
	{
		internal object v;	// null, string, int, long, double, bool, List<JsonData> or Dictionary<string, JsonData>

		public JsonData() { }
		public JsonData(bool b) { v = b; }
		public JsonData(int n) { v = n; }
		public JsonData(long n) { v = n; }
		public JsonData(double n) { v = n; }
		public JsonData(string s) { v = s; }

		internal static JsonData From(object tree)
		{
			if (tree == null) return null;
			JsonData d = new JsonData();
			IDictionary<string, object> obj = tree as IDictionary<string, object>;
			List<object> arr = tree as List<object>;
			if (obj != null)
			{
				Dictionary<string, JsonData> m = new Dictionary<string, JsonData>();
				foreach (KeyValuePair<string, object> kv in obj) m[kv.Key] = From(kv.Value);
				d.v = m;
			}
			else if (arr != null) d.v = arr.ConvertAll(From);
			else d.v = tree;
			return d;
		}

		Dictionary<string, JsonData> Obj
		{
			get
			{
				if (v == null) v = new Dictionary<string, JsonData>();
				Dictionary<string, JsonData> d = v as Dictionary<string, JsonData>;
				if (d == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return d;
			}
		}

		List<JsonData> Arr
		{
			get
			{
				if (v == null) v = new List<JsonData>();
				List<JsonData> l = v as List<JsonData>;
				if (l == null) throw new InvalidOperationException("Instance of JsonData is not a list");
				return l;
			}
		}

		public JsonData this[string key] { get { return Obj[key]; } set { Obj[key] = value; } }
		public JsonData this[int index] { get { return Arr[index]; } set { Arr[index] = value; } }

		public int Count { get { return v is Dictionary<string, JsonData> ? Obj.Count : Arr.Count; } }

		public string ToJson() { return JsonMapper.ToJson(this); }

		public override string ToString()
		{
			if (v is List<JsonData>) return "JsonData array";
			if (v is Dictionary<string, JsonData>) return "JsonData object";
			if (v == null) return "Uninitialized JsonData";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		T As<T>(string what)
		{
			if (!(v is T)) throw new InvalidCastException("Instance of JsonData doesn't hold " + what);
			return (T)v;
		}

		public static implicit operator JsonData(bool b) { return new JsonData(b); }
		public static implicit operator JsonData(int n) { return new JsonData(n); }
		public static implicit operator JsonData(long n) { return new JsonData(n); }
		public static implicit operator JsonData(double n) { return new JsonData(n); }
		public static implicit operator JsonData(string s) { return new JsonData(s); }
		public static explicit operator bool(JsonData d) { return d.As<bool>("a boolean"); }
		public static explicit operator int(JsonData d) { return d.As<int>("an int"); }
		public static explicit operator long(JsonData d) { return d.v is int ? (int)d.v : d.As<long>("a long"); }
		public static explicit operator double(JsonData d) { return d.v is int || d.v is long ? Convert.ToDouble(d.v) : d.As<double>("a double"); }
		public static explicit operator string(JsonData d) { return d == null ? null : d.As<string>("a string"); }
	}

	public static class JsonMapper
	{
		public static string ToJson(object obj)
		{
			StringBuilder sb = new StringBuilder();
			JsonText.Write(sb, obj);
			return sb.ToString();
		}

		public static JsonData ToObject(string json) { return JsonData.From(JsonText.Parse(json)); }

		public static T ToObject<T>(string json) { return (T)Map(JsonText.Parse(json), typeof(T)); }

		// Maps a parsed tree onto type: public writable properties and public fields by name (unknown names skipped), lists, arrays, dictionaries.
		static object Map(object t, Type type)
		{
			if (type == typeof(JsonData)) return JsonData.From(t);
			Type u = Nullable.GetUnderlyingType(type) ?? type;
			if (t == null)
			{
				if (type.IsValueType && u == type) throw new JsonException("Can't assign null to an instance of type " + type);
				return null;
			}
			if (u == typeof(object)) return t;
			IDictionary<string, object> obj = t as IDictionary<string, object>;
			List<object> arr = t as List<object>;
			if (obj != null)
			{
				if (typeof(IDictionary).IsAssignableFrom(u))
				{
					IDictionary d = (IDictionary)Activator.CreateInstance(u);
					Type[] ga = u.IsGenericType ? u.GetGenericArguments() : new Type[] { typeof(string), typeof(object) };
					foreach (KeyValuePair<string, object> kv in obj)
						d[ga[0] == typeof(string) ? kv.Key : Convert.ChangeType(kv.Key, ga[0], CultureInfo.InvariantCulture)] = Map(kv.Value, ga[1]);
					return d;
				}
				object o = Activator.CreateInstance(u);
				foreach (KeyValuePair<string, object> kv in obj)
				{
					PropertyInfo p = u.GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance);
					if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { p.SetValue(o, Map(kv.Value, p.PropertyType), null); continue; }
					FieldInfo f = u.GetField(kv.Key, BindingFlags.Public | BindingFlags.Instance);
					if (f != null) f.SetValue(o, Map(kv.Value, f.FieldType));
				}
				return o;
			}
			if (arr != null)
			{
				if (u.IsArray)
				{
					Type et = u.GetElementType();
					Array a = Array.CreateInstance(et, arr.Count);
					for (int i = 0; i < arr.Count; i++) a.SetValue(Map(arr[i], et), i);
					return a;
				}
				IList l = (IList)Activator.CreateInstance(u);
				Type lt = u.IsGenericType ? u.GetGenericArguments()[0] : typeof(object);
				foreach (object x in arr) l.Add(Map(x, lt));
				return l;
			}
			if (u.IsInstanceOfType(t)) return t;
			string s = t as string;
			if (s != null)
			{
				if (u == typeof(char) && s.Length == 1) return s[0];
				if (u == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
			}
			else if (!(t is bool))
			{
				if (u.IsEnum) return Enum.ToObject(u, t);
				if ((u.IsPrimitive && u != typeof(bool) && u != typeof(char)) || u == typeof(decimal))
					return Convert.ChangeType(t, u, CultureInfo.InvariantCulture);
			}
			throw new JsonException("Can't assign value '" + t + "' (type " + t.GetType() + ") to type " + type);
		}
	}

	/// <summary>
	/// This stub only appends braces; LitJson's JsonWriter also writes property names, values and
	/// arrays.
	/// </summary>
	public class JsonWriter
	{
		StringBuilder sb = new StringBuilder();
		public void WriteObjectStart() { sb.Append('{'); }
		public void WriteObjectEnd() { sb.Append('}'); }
		public override string ToString() { return sb.ToString(); }
	}

	// JSON text: Parse gives SimpleJson.JsonObject / List<object> / string / int, long or double / bool / null.
	internal class JsonText
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		string s;
		int p;

		public static object Parse(string json)
		{
			JsonText r = new JsonText { s = json ?? "" };
			object v = r.Value();
			r.Ws();
			if (r.p < r.s.Length) throw r.Err();
			return v;
		}

		JsonException Err() { return new JsonException("Invalid JSON at " + p); }

		void Ws() { while (p < s.Length && char.IsWhiteSpace(s[p])) p++; }

		bool Accept(char c)
		{
			Ws();
			if (p < s.Length && s[p] == c) { p++; return true; }
			return false;
		}

		void Expect(char c) { if (!Accept(c)) throw Err(); }

		bool Word(string w)
		{
			if (string.CompareOrdinal(s, p, w, 0, w.Length) != 0) return false;
			p += w.Length;
			return true;
		}

		object Value()
		{
			Ws();
			if (p >= s.Length) throw Err();
			char c = s[p];
			if (c == '{')
			{
				p++;
				SimpleJson.JsonObject o = new SimpleJson.JsonObject();
				if (Accept('}')) return o;
				do
				{
					Ws();
					string k = Str();
					Expect(':');
					o[k] = Value();
				} while (Accept(','));
				Expect('}');
				return o;
			}
			if (c == '[')
			{
				p++;
				List<object> l = new List<object>();
				if (Accept(']')) return l;
				do l.Add(Value()); while (Accept(','));
				Expect(']');
				return l;
			}
			if (c == '"' || c == '\'') return Str();
			if (Word("true")) return true;
			if (Word("false")) return false;
			if (Word("null")) return null;
			int st = p;
			while (p < s.Length && "+-0123456789.eE".IndexOf(s[p]) >= 0) p++;
			string n = s.Substring(st, p - st);
			if (n.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0)
			{
				int i;
				long l;
				if (int.TryParse(n, NumberStyles.AllowLeadingSign, Inv, out i)) return i;
				if (long.TryParse(n, NumberStyles.AllowLeadingSign, Inv, out l)) return l;
			}
			double d;
			if (!double.TryParse(n, NumberStyles.Float, Inv, out d)) throw Err();
			return d;
		}

		string Str()
		{
			if (p >= s.Length || (s[p] != '"' && s[p] != '\'')) throw Err();
			char q = s[p++];
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				if (p >= s.Length) throw Err();
				char c = s[p++];
				if (c == q) return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (p >= s.Length) throw Err();
				c = s[p++];
				switch (c)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (p + 4 > s.Length) throw Err();
						sb.Append((char)int.Parse(s.Substring(p, 4), NumberStyles.HexNumber, Inv));
						p += 4;
						break;
					default: sb.Append(c); break;
				}
			}
		}

		// As LitJson writes: object properties then fields, enums as numbers, non-ASCII escaped as \uXXXX.
		public static void Write(StringBuilder sb, object o)
		{
			if (o is JsonData) o = ((JsonData)o).v;
			if (o == null) { sb.Append("null"); return; }
			if (o is string || o is char || o is DateTime) { Str(sb, Convert.ToString(o, Inv)); return; }
			if (o is bool) { sb.Append((bool)o ? "true" : "false"); return; }
			if (o is Enum) o = Convert.ChangeType(o, Enum.GetUnderlyingType(o.GetType()));
			if (o is float || o is double)
			{
				string n = o is float ? ((float)o).ToString("R", Inv) : ((double)o).ToString("R", Inv);
				sb.Append(n);
				if (n.IndexOfAny(new char[] { '.', 'E' }) < 0) sb.Append(".0");
				return;
			}
			if (o.GetType().IsPrimitive || o is decimal) { sb.Append(Convert.ToString(o, Inv)); return; }
			bool first = true;
			IDictionary d = o as IDictionary;
			if (d != null)
			{
				sb.Append('{');
				foreach (DictionaryEntry e in d) Member(sb, ref first, Convert.ToString(e.Key, Inv), e.Value);
				sb.Append('}');
				return;
			}
			IList l = o as IList;
			if (l != null)
			{
				sb.Append('[');
				for (int i = 0; i < l.Count; i++) { if (i > 0) sb.Append(','); Write(sb, l[i]); }
				sb.Append(']');
				return;
			}
			Type t = o.GetType();
			sb.Append('{');
			foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanRead && p.GetIndexParameters().Length == 0) Member(sb, ref first, p.Name, p.GetValue(o, null));
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) Member(sb, ref first, f.Name, f.GetValue(o));
			sb.Append('}');
		}

		static void Member(StringBuilder sb, ref bool first, string name, object value)
		{
			if (!first) sb.Append(',');
			first = false;
			Str(sb, name);
			sb.Append(':');
			Write(sb, value);
		}

		static void Str(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c >= 32 && c <= 126) sb.Append(c);
						else sb.Append("\\u").Append(((int)c).ToString("X4", Inv));
						break;
				}
			}
			sb.Append('"');
		}
	}
}
