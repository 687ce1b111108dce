/*
 * Writes and reads single CSV rows. createCSVRow wraps a field in quotes only when it holds a
 * comma, quote or line break, and doubles any quotes inside it. explainCSVRow reverses this by
 * walking the characters with a quoted flag, so commas split fields only outside quotes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace obroTia
{
    public class CSVHelper
    {
        /// <summary>
        /// 生成一行 CSV：含逗号、引号或换行的字段加引号，字段内的引号双写。
        /// </summary>
        public static string createCSVRow(List<string> fields)
        {
            return string.Join(",", fields.Select(f =>
            {
                // A null field is written as an empty field.
                f = f ?? "";
                if (f.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return f;
                // For example, say "hi" becomes "say ""hi""" and b,c becomes "b,c".
                return "\"" + f.Replace("\"", "\"\"") + "\"";
            }));
        }

        /// <summary>
        /// 解析一行 CSV，与 createCSVRow 互逆。
        /// </summary>
        public static List<string> explainCSVRow(string row)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < row.Length; i++)
            {
                char c = row[i];
                if (quoted)
                {
                    // Inside quotes, a doubled quote gives one quote and skips the second one,
                    // while a single quote ends the quoted part.
                    if (c != '"') sb.Append(c);
                    else if (i + 1 < row.Length && row[i + 1] == '"') sb.Append(row[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',')
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(c);
            }
            // The last field has no comma after it, so it is added after the loop; an empty row
            // gives one empty field.
            fields.Add(sb.ToString());
            return fields;
        }
    }
}
