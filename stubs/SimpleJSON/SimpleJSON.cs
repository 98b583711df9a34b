// Replacement for the SimpleJSON library: a JSON node tree that parses and writes JSON text.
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
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual IEnumerable<JSONNode> Children { get { yield break; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual void Add(JSONNode aItem) { Add("", aItem); }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

		public virtual int AsInt
		{
			// Parses the value as a double and truncates it, so "3.7" gives 3 here; SimpleJSON's
			// AsInt uses int.TryParse and gives 0 for such a value.
			get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0; }
			set { SetNumber(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public virtual long AsLong
		{
			get
			{
				long l;
				if (long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (long)v : 0L;
			}
			set { SetNumber(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public virtual float AsFloat
		{
			get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
			set { SetNumber(value.ToString("R", CultureInfo.InvariantCulture)); }
		}

		public virtual double AsDouble
		{
			get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
			set { SetNumber(value.ToString("R", CultureInfo.InvariantCulture)); }
		}

		public virtual bool AsBool
		{
			get
			{
				bool b;
				if (bool.TryParse(Value, out b)) return b;
				double v;
				// A numeric value counts as true unless it is zero, so "0" reads false here;
				// SimpleJSON's AsBool falls back to true for any non-empty value.
				if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return v != 0.0;
				return !string.IsNullOrEmpty(Value);
			}
			set { SetNumber(value ? "true" : "false"); }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }
		public JSONClass AsObject { get { return this as JSONClass; } }

		protected virtual void SetNumber(string aToken)
		{
			Value = aToken;
		}

		internal virtual bool IsNullLike { get { return false; } }

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return ReferenceEquals(d, null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			bool aNull = ReferenceEquals(a, null) || a.IsNullLike;
			JSONNode bNode = b as JSONNode;
			bool bNull = ReferenceEquals(b, null) || (!ReferenceEquals(bNode, null) && bNode.IsNullLike);
			return aNull && bNull;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		internal static void WriteString(StringBuilder sb, string s)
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
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		// Parsing: standard JSON, tolerant of trailing commas and of unquoted tokens (e.g. True written by string.Format).
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			int pos = 0;
			SkipSpace(aJSON, ref pos);
			if (pos >= aJSON.Length) return null;
			JSONNode root = ParseValue(aJSON, ref pos);
			SkipSpace(aJSON, ref pos);
			if (pos < aJSON.Length) throw new FormatException("JSON Parse: unexpected text at " + pos);
			return root;
		}

		static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
		}

		static JSONNode ParseValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length) throw new FormatException("JSON Parse: unexpected end");
			char c = s[pos];
			if (c == '{') return ParseObject(s, ref pos);
			if (c == '[') return ParseArray(s, ref pos);
			if (c == '"') return new JSONData(ParseString(s, ref pos));
			string token = ParseToken(s, ref pos);
			if (token == "null") return new JSONNull();
			return new JSONData(token, false);
		}

		static JSONClass ParseObject(string s, ref int pos)
		{
			JSONClass obj = new JSONClass();
			pos++;
			while (true)
			{
				SkipSpace(s, ref pos);
				if (pos >= s.Length) throw new FormatException("JSON Parse: unclosed object");
				char c = s[pos];
				if (c == '}') { pos++; return obj; }
				if (c == ',') { pos++; continue; }
				string key = c == '"' ? ParseString(s, ref pos) : ParseToken(s, ref pos);
				SkipSpace(s, ref pos);
				if (pos >= s.Length || s[pos] != ':') throw new FormatException("JSON Parse: ':' expected at " + pos);
				pos++;
				obj.Add(key, ParseValue(s, ref pos));
			}
		}

		static JSONArray ParseArray(string s, ref int pos)
		{
			JSONArray arr = new JSONArray();
			pos++;
			while (true)
			{
				SkipSpace(s, ref pos);
				if (pos >= s.Length) throw new FormatException("JSON Parse: unclosed array");
				char c = s[pos];
				if (c == ']') { pos++; return arr; }
				if (c == ',') { pos++; continue; }
				arr.Add(ParseValue(s, ref pos));
			}
		}

		static string ParseString(string s, ref int pos)
		{
			StringBuilder sb = new StringBuilder();
			pos++;
			while (pos < s.Length)
			{
				char c = s[pos++];
				if (c == '"') return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (pos >= s.Length) break;
				char e = s[pos++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (pos + 4 > s.Length) throw new FormatException("JSON Parse: bad \\u escape");
						sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						pos += 4;
						break;
					default: sb.Append(e); break;
				}
			}
			throw new FormatException("JSON Parse: unclosed string");
		}

		static string ParseToken(string s, ref int pos)
		{
			int start = pos;
			while (pos < s.Length)
			{
				char c = s[pos];
				if (c == ',' || c == '}' || c == ']' || c == ':' || c == '{' || c == '[' || c == '"' || char.IsWhiteSpace(c)) break;
				pos++;
			}
			if (pos == start) throw new FormatException("JSON Parse: unexpected '" + s[pos] + "' at " + pos);
			return s.Substring(start, pos - start);
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= m_List.Count) return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set
			{
				if (value == null) value = new JSONNull();
				if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value);
				else m_List[aIndex] = value;
			}
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this); }
			set { Add(value); }
		}

		public override int Count { get { return m_List.Count; } }

		public override IEnumerable<JSONNode> Children { get { return m_List.ToArray(); } }

		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem == null ? new JSONNull() : aItem);
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count) return null;
			JSONNode node = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return node;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			m_List.Remove(aNode);
			return aNode;
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0) sb.Append(',');
				m_List[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

		int IndexOf(string aKey)
		{
			for (int i = 0; i < m_Items.Count; i++)
				if (m_Items[i].Key == aKey) return i;
			return -1;
		}

		public override JSONNode this[string aKey]
		{
			get
			{
				int i = IndexOf(aKey);
				return i < 0 ? new JSONLazyCreator(this, aKey) : m_Items[i].Value;
			}
			set { Add(aKey, value); }
		}

		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= m_Items.Count) return null;
				return m_Items[aIndex].Value;
			}
			set
			{
				if (aIndex < 0 || aIndex >= m_Items.Count) return;
				m_Items[aIndex] = new KeyValuePair<string, JSONNode>(m_Items[aIndex].Key, value == null ? new JSONNull() : value);
			}
		}

		public override int Count { get { return m_Items.Count; } }

		public override IEnumerable<JSONNode> Children
		{
			get
			{
				List<JSONNode> list = new List<JSONNode>();
				foreach (KeyValuePair<string, JSONNode> kv in m_Items) list.Add(kv.Value);
				return list;
			}
		}

		public IEnumerable<string> Keys
		{
			get
			{
				List<string> list = new List<string>();
				foreach (KeyValuePair<string, JSONNode> kv in m_Items) list.Add(kv.Key);
				return list;
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (aItem == null) aItem = new JSONNull();
			int i = string.IsNullOrEmpty(aKey) ? -1 : IndexOf(aKey);
			if (i < 0) m_Items.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
			else m_Items[i] = new KeyValuePair<string, JSONNode>(aKey, aItem);
		}

		public override JSONNode Remove(string aKey)
		{
			int i = IndexOf(aKey);
			if (i < 0) return null;
			JSONNode node = m_Items[i].Value;
			m_Items.RemoveAt(i);
			return node;
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Items.Count) return null;
			JSONNode node = m_Items[aIndex].Value;
			m_Items.RemoveAt(aIndex);
			return node;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (ReferenceEquals(m_Items[i].Value, aNode))
				{
					m_Items.RemoveAt(i);
					return aNode;
				}
			}
			return null;
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (i > 0) sb.Append(',');
				WriteString(sb, m_Items[i].Key);
				sb.Append(':');
				m_Items[i].Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	public class JSONData : JSONNode
	{
		string m_Data;
		bool m_Quoted;

		public JSONData(string aData) : this(aData, true) { }
		public JSONData(int aData) : this(aData.ToString(CultureInfo.InvariantCulture), false) { }
		public JSONData(long aData) : this(aData.ToString(CultureInfo.InvariantCulture), false) { }
		public JSONData(float aData) : this(aData.ToString("R", CultureInfo.InvariantCulture), false) { }
		public JSONData(double aData) : this(aData.ToString("R", CultureInfo.InvariantCulture), false) { }
		public JSONData(bool aData) : this(aData ? "true" : "false", false) { }

		internal JSONData(string aData, bool aQuoted)
		{
			m_Data = aData ?? "";
			m_Quoted = aQuoted;
		}

		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value ?? ""; m_Quoted = true; }
		}

		protected override void SetNumber(string aToken)
		{
			m_Data = aToken;
			m_Quoted = false;
		}

		internal override void Write(StringBuilder sb)
		{
			if (!m_Quoted)
			{
				bool b;
				double d;
				if (bool.TryParse(m_Data, out b)) { sb.Append(b ? "true" : "false"); return; }
				if (double.TryParse(m_Data, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { sb.Append(m_Data); return; }
			}
			WriteString(sb, m_Data);
		}
	}

	// JSON's null literal: compares equal to null, reads as empty.
	public class JSONNull : JSONNode
	{
		internal override bool IsNullLike { get { return true; } }
	}

	// What an indexer returns for a missing key or index: equals null; setting through it creates the node in its parent.
	internal class JSONLazyCreator : JSONNode
	{
		JSONNode m_Node;
		readonly string m_Key;

		public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; m_Key = null; }
		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		internal override bool IsNullLike { get { return true; } }

		void Set(JSONNode aVal)
		{
			if (m_Key == null) m_Node.Add(aVal);
			else m_Node.Add(m_Key, aVal);
			m_Node = null;
		}

		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this); }
			set
			{
				JSONArray arr = new JSONArray();
				arr.Add(value);
				Set(arr);
			}
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set
			{
				JSONClass obj = new JSONClass();
				obj.Add(aKey, value);
				Set(obj);
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (string.IsNullOrEmpty(aKey))
			{
				JSONArray arr = new JSONArray();
				arr.Add(aItem);
				Set(arr);
			}
			else
			{
				JSONClass obj = new JSONClass();
				obj.Add(aKey, aItem);
				Set(obj);
			}
		}

		public override string Value
		{
			get { return ""; }
			set { Set(new JSONData(value)); }
		}

		protected override void SetNumber(string aToken)
		{
			Set(new JSONData(aToken, false));
		}
	}
}
