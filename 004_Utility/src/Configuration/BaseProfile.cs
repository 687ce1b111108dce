/*
 * Reads and writes INI key=value entries by loading the whole file as lines, finding the section
 * header and then the key inside it; writes save all the lines back. FindSection, SectionEnd and
 * FindKey work on the same line list. A section runs from the line after its header up to the next
 * header or the end of the file. Section and key names match regardless of case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Utility.Configuration
{
    /// <summary>
    /// INI 文件的 [section] key=value 读写（托管实现，各平台可用）。
    /// </summary>
    public static class BaseProfile
    {
        /// <summary>
        /// 写入 section 下的 key；文件或节不存在时创建。
        /// </summary>
        public static bool WriteProfile(string section, string key, string value, string file)
        {
            try
            {
                List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    // A section that is not found is appended at the end of the file, with its key
                    // on the next line.
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int end = SectionEnd(lines, start);
                    int at = FindKey(lines, start + 1, end, key);
                    if (at >= 0) lines[at] = key + "=" + value;
                    else
                    {
                        while (end > start + 1 && lines[end - 1].Trim() == "") end--;
                        // Blank lines at the end of the section are skipped so the new key sits
                        // right after the last entry; for example, with lines [a], x=1, blank,
                        // [b], the end is 3, moves back to 2, and the key goes before the blank
                        // line.
                        lines.Insert(end, key + "=" + value);
                    }
                }
                File.WriteAllLines(file, lines);
                return true;
            }
            catch (Exception)
            {
                // Any I/O failure, such as a read-only file, is reported as false instead of being
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// 读取 section 下 key 的值（不存在时取 def），最多 size-1 个字符复制到 result，返回其长度。
        /// </summary>
        public static long GetProfile(string section, string key, string def, StringBuilder result, int size, string file)
        {
            // Unlike WriteProfile, this method does not catch read errors.
            string value = def ?? "";
            if (File.Exists(file))
            {
                List<string> lines = File.ReadAllLines(file).ToList();
                int start = FindSection(lines, section);
                if (start >= 0)
                {
                    int at = FindKey(lines, start + 1, SectionEnd(lines, start), key);
                    // The value is everything after the first '=', trimmed, so the value itself
                    // may contain '='.
                    if (at >= 0) value = lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
                }
            }
            // With size 4 and the value "abcdef", the result is "abc" with length 3; a size of 1
            // or less gives an empty result.
            if (value.Length > size - 1) value = value.Substring(0, Math.Max(0, size - 1));
            result.Clear().Append(value);
            return value.Length;
        }

        private static bool IsSection(string line)
        {
            string t = line.Trim();
            // Only lines that, once trimmed, start with '[' and end with ']' count as headers.
            return t.StartsWith("[") && t.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            // The first matching header wins, so a repeated section after it is never read or
            // written.
            return lines.FindIndex(l => IsSection(l) && string.Equals(l.Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 节 start 之后下一个节头的行号（没有则为行数）。
        /// </summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            int end = start + 1;
            while (end < lines.Count && !IsSection(lines[end])) end++;
            return end;
        }

        private static int FindKey(List<string> lines, int from, int to, string key)
        {
            for (int i = from; i < to; i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines with no '=' or with '=' first; the first matching key in the
                // range is used.
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }
}
