// Stand-in for SimpleJSON's entry point: parses JSON text into JSONNode trees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>
		/// Parses the text; throws FormatException on text that is not JSON.
		/// </summary>
		public static JSONNode Parse(string text)
		{
			int pos = 0;
			JSONNode node = ReadValue(text, ref pos);
			SkipSpace(text, ref pos);
			if (pos != text.Length)
				throw new FormatException("JSON: unexpected text at " + pos);
			return node;
		}

		private static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos]))
				pos++;
		}

		private static void Expect(string s, ref int pos, char c)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length || s[pos] != c)
				throw new FormatException("JSON: expected '" + c + "' at " + pos);
			pos++;
		}

		private static JSONNode ReadValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length)
				throw new FormatException("JSON: unexpected end");
			char c = s[pos];
			if (c == '{')
				return ReadObject(s, ref pos);
			if (c == '[')
				return ReadArray(s, ref pos);
			if (c == '"')
				return new JSONNode(ReadString(s, ref pos));
			int start = pos;
			while (pos < s.Length && "+-.0123456789eEtruefalsn".IndexOf(s[pos]) >= 0)
				pos++;
			string word = s.Substring(start, pos - start);
			double number;
			// Only lowercase true, false and null and numbers are accepted here. SimpleJSON also
			// takes other bare words as strings, and true, false and null in any case, where this
			// stub throws.
			if (word == "true" || word == "false" || word == "null"
				|| double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return new JSONNode(word);
			throw new FormatException("JSON: bad value at " + start);
		}

		private static JSONNode ReadObject(string s, ref int pos)
		{
			JSONNode node = new JSONNode();
			node.members = new Dictionary<string, JSONNode>();
			pos++;
			SkipSpace(s, ref pos);
			if (pos < s.Length && s[pos] == '}')
			{
				pos++;
				return node;
			}
			while (true)
			{
				SkipSpace(s, ref pos);
				if (pos >= s.Length || s[pos] != '"')
					throw new FormatException("JSON: expected a key at " + pos);
				string key = ReadString(s, ref pos);
				Expect(s, ref pos, ':');
				node.members[key] = ReadValue(s, ref pos);
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == ',')
				{
					pos++;
					continue;
				}
				Expect(s, ref pos, '}');
				return node;
			}
		}

		private static JSONNode ReadArray(string s, ref int pos)
		{
			JSONNode node = new JSONNode();
			node.items = new List<JSONNode>();
			pos++;
			SkipSpace(s, ref pos);
			if (pos < s.Length && s[pos] == ']')
			{
				pos++;
				return node;
			}
			while (true)
			{
				node.items.Add(ReadValue(s, ref pos));
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == ',')
				{
					pos++;
					continue;
				}
				Expect(s, ref pos, ']');
				return node;
			}
		}

		private static string ReadString(string s, ref int pos)
		{
			StringBuilder sb = new StringBuilder();
			pos++;
			while (pos < s.Length)
			{
				char c = s[pos++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (pos >= s.Length)
					break;
				char e = s[pos++];
				switch (e)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						sb.Append((char)Convert.ToInt32(s.Substring(pos, 4), 16));
						pos += 4;
						break;
					default: sb.Append(e); break;
				}
			}
			throw new FormatException("JSON: unterminated string");
		}
	}
}
