// Stand-in for the Facebook plug-in's MiniJSON writer: Json.Serialize turns dictionaries, lists and
// arrays, strings, numbers, booleans and null into JSON text.

using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		private static void Write(StringBuilder sb, object value)
		{
			if (value == null)
			{
				sb.Append("null");
			}
			else if (value is string || value is char || value is Enum)
			{
				WriteString(sb, value.ToString());
			}
			else if (value is bool)
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				IDictionary dic = (IDictionary)value;
				string sep = "";
				sb.Append('{');
				foreach (DictionaryEntry e in dic)
				{
					sb.Append(sep);
					WriteString(sb, e.Key.ToString());
					sb.Append(':');
					Write(sb, e.Value);
					sep = ",";
				}
				sb.Append('}');
			}
			else if (value is IEnumerable)
			{
				// Any IEnumerable becomes an array here, while MiniJSON makes arrays only of an
				// IList and writes other values as their ToString text.
				string sep = "";
				sb.Append('[');
				foreach (object item in (IEnumerable)value)
				{
					sb.Append(sep);
					Write(sb, item);
					sep = ",";
				}
				sb.Append(']');
			}
			else if (value is float || value is double || value is decimal)
			{
				sb.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value.GetType().IsPrimitive)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				WriteString(sb, value.ToString());
			}
		}

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}
	}
}
