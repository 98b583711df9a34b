// Replacement for Everyplay's bundled MiniJSON serializer: writes dictionaries, lists, strings, numbers and bools as JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class EveryplayMiniJSON
{
	/// <summary>
	/// Only Serialize is given here, while MiniJSON's Json class also has Deserialize.
	/// </summary>
	public static class Json
	{
		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object value)
		{
			if (value == null) { sb.Append("null"); return; }
			if (value is string) { WriteString(sb, (string)value); return; }
			if (value is bool) { sb.Append((bool)value ? "true" : "false"); return; }
			if (value is char) { WriteString(sb, value.ToString()); return; }
			if (value is IDictionary)
			{
				IDictionary dict = (IDictionary)value;
				bool first = true;
				sb.Append('{');
				foreach (DictionaryEntry e in dict)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, e.Key.ToString());
					sb.Append(':');
					Write(sb, e.Value);
				}
				sb.Append('}');
				return;
			}
			if (value is IEnumerable)
			{
				bool first = true;
				sb.Append('[');
				foreach (object item in (IEnumerable)value)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
				return;
			}
			if (value is float) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is double) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is decimal)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				return;
			}
			WriteString(sb, value.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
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
	}
}
