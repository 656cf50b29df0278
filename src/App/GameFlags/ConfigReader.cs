/*
 * Recursive-descent JSON parser. Deserialize, also reached through A and Parse, walks one string
 * with a shared cursor. ParseValue picks a parser from the next non-blank character, and the
 * object and array parsers call back into it for nested values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace App.GameFlags
{
	// MiniJSON-style reader: objects -> Dictionary<string,object>, arrays -> List<object>, numbers -> long/double
	public class ConfigReader
	{
		string json;
		/// <summary>
		/// Cursor into json; every parser leaves it just past what it consumed.
		/// </summary>
		int pos;

		ConfigReader(string text)
		{
			json = text;
		}

		public static object A(string text)
		{
			return Deserialize(text);
		}

		public static object Parse(string text)
		{
			return Deserialize(text);
		}

		public static object Deserialize(string text)
		{
			if (text == null)
			{
				return null;
			}
			ConfigReader r = new ConfigReader(text);
			try
			{
				// Only the first value is read and trailing text is ignored, so "1 2" gives 1.
				return r.ParseValue();
			}
			catch (Exception)
			{
				// Any parse error becomes null, the same result as the literal null.
				return null;
			}
		}

		void SkipWhite()
		{
			while (pos < json.Length && char.IsWhiteSpace(json[pos]))
			{
				pos++;
			}
		}

		char Peek()
		{
			SkipWhite();
			if (pos >= json.Length)
			{
				// Reaching the end while a value is still expected throws, and Deserialize turns
				// that into null.
				throw new FormatException("unexpected end of json");
			}
			return json[pos];
		}

		object ParseValue()
		{
			char c = Peek();
			switch (c)
			{
				case '{': return ParseObject();
				case '[': return ParseArray();
				case '"': return ParseString();
			}
			if (c == '-' || char.IsDigit(c))
			{
				return ParseNumber();
			}
			string word = ParseWord();
			switch (word)
			{
				case "true": return true;
				case "false": return false;
				case "null": return null;
			}
			throw new FormatException("bad json token " + word);
		}

		Dictionary<string, object> ParseObject()
		{
			Dictionary<string, object> table = new Dictionary<string, object>();
			// Commas are skipped wherever they appear and are not required between pairs, so
			// {"a":1 "b":2} parses. A repeated key keeps its last value.
			pos++;
			while (true)
			{
				char c = Peek();
				if (c == '}')
				{
					pos++;
					return table;
				}
				if (c == ',')
				{
					pos++;
					continue;
				}
				string key = ParseString();
				if (Peek() != ':')
				{
					throw new FormatException("expected :");
				}
				pos++;
				table[key] = ParseValue();
			}
		}

		List<object> ParseArray()
		{
			List<object> array = new List<object>();
			pos++;
			while (true)
			{
				char c = Peek();
				if (c == ']')
				{
					pos++;
					return array;
				}
				if (c == ',')
				{
					pos++;
					continue;
				}
				array.Add(ParseValue());
			}
		}

		string ParseString()
		{
			if (Peek() != '"')
			{
				throw new FormatException("expected string");
			}
			pos++;
			StringBuilder s = new StringBuilder();
			while (pos < json.Length)
			{
				char c = json[pos++];
				if (c == '"')
				{
					return s.ToString();
				}
				if (c != '\\')
				{
					s.Append(c);
					continue;
				}
				// A backslash as the final character reads past the end and throws. Unknown
				// escapes keep the character itself, so \" \\ and \/ give a quote, a backslash and
				// a slash.
				c = json[pos++];
				switch (c)
				{
					case 'b': s.Append('\b'); break;
					case 'f': s.Append('\f'); break;
					case 'n': s.Append('\n'); break;
					case 'r': s.Append('\r'); break;
					case 't': s.Append('\t'); break;
					case 'u':
						// Takes exactly four hex digits as one UTF-16 unit.
						s.Append((char)Convert.ToInt32(json.Substring(pos, 4), 16));
						pos += 4;
						break;
					default: s.Append(c); break;
				}
			}
			throw new FormatException("unterminated string");
		}

		object ParseNumber()
		{
			string word = ParseWord();
			long l;
			// Plain integers that fit a long become long: "12" gives 12L and "1.5" gives the
			// double 1.5. An integer too big for long falls back to double.
			if (word.IndexOf('.') < 0 && word.IndexOf('e') < 0 && word.IndexOf('E') < 0 && long.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
			{
				return l;
			}
			return double.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		string ParseWord()
		{
			int start = pos;
			// A word ends at whitespace, a quote or any structural character.
			while (pos < json.Length && " \t\r\n,:]}[{\"".IndexOf(json[pos]) < 0)
			{
				pos++;
			}
			return json.Substring(start, pos - start);
		}
	}
}
