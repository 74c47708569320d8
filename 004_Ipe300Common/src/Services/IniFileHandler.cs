using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ipe300Common
{
    /// <summary>
    /// Reads and writes Windows INI files ("[Section]" lines and "key=value" lines) in managed code,
    /// with the rules of the profile API: section and key names ignore case, a missing value reads
    /// as "", writing a null value removes the key and a null key removes the whole section.
    /// </summary>
    public static class IniFileHandler
    {
        private static readonly object _lock = new object();

        private static List<string> readLines(string filePath)
        {
            if (!File.Exists(filePath)) return new List<string>();
            return new List<string>(File.ReadAllLines(filePath, Encoding.Default));
        }

        private static bool isSection(string line, out string name)
        {
            string trimmed = line.Trim();
            name = null;
            if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
            {
                name = trimmed.Substring(1, trimmed.Length - 2).Trim();
                return true;
            }
            return false;
        }

        private static bool isKey(string line, string key, out string value)
        {
            value = null;
            int index = line.IndexOf('=');
            if (index < 0) return false;
            if (string.Compare(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase) != 0) return false;
            value = line.Substring(index + 1).Trim();
            return true;
        }

        /// <summary>
        /// The lines of one section, from its header (exclusive) to the next header; -1 when absent.
        /// </summary>
        private static int findSection(List<string> lines, string section, out int end)
        {
            end = -1;
            string name;
            for (int i = 0; i < lines.Count; i++)
            {
                if (isSection(lines[i], out name) && string.Compare(name, section, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    end = i + 1;
                    while (end < lines.Count && !isSection(lines[end], out name)) end++;
                    return i;
                }
            }
            return -1;
        }

        public static string read(string section, string key, string filePath)
        {
            lock (_lock)
            {
                List<string> lines = readLines(filePath);
                int end;
                int start = findSection(lines, section, out end);
                if (start < 0) return string.Empty;
                string value;
                for (int i = start + 1; i < end; i++)
                    if (isKey(lines[i], key, out value)) return value;
                return string.Empty;
            }
        }

        /// <summary>
        /// Every "key=value" line of the section, in file order; empty when the section is absent.
        /// </summary>
        public static List<string> readIniSection(string section, string filePath)
        {
            lock (_lock)
            {
                List<string> result = new List<string>();
                List<string> lines = readLines(filePath);
                int end;
                int start = findSection(lines, section, out end);
                if (start < 0) return result;
                for (int i = start + 1; i < end; i++)
                {
                    string line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith(";")) continue;
                    result.Add(line);
                }
                return result;
            }
        }

        public static void write(string section, string key, string value, string filePath)
        {
            lock (_lock)
            {
                List<string> lines = readLines(filePath);
                int end;
                int start = findSection(lines, section, out end);

                if (key == null)
                {
                    if (start >= 0) lines.RemoveRange(start, end - start);
                }
                else if (start < 0)
                {
                    if (value == null) return;
                    lines.Add(string.Format("[{0}]", section));
                    lines.Add(string.Format("{0}={1}", key, value));
                }
                else
                {
                    string oldValue;
                    int keyIndex = -1;
                    for (int i = start + 1; i < end; i++)
                        if (isKey(lines[i], key, out oldValue)) { keyIndex = i; break; }

                    if (value == null)
                    {
                        if (keyIndex >= 0) lines.RemoveAt(keyIndex);
                    }
                    else if (keyIndex >= 0)
                        lines[keyIndex] = string.Format("{0}={1}", key, value);
                    else
                    {
                        // New keys go after the last non-empty line of the section.
                        int insertAt = end;
                        while (insertAt > start + 1 && lines[insertAt - 1].Trim().Length == 0) insertAt--;
                        lines.Insert(insertAt, string.Format("{0}={1}", key, value));
                    }
                }
                File.WriteAllLines(filePath, lines.ToArray(), Encoding.Default);
            }
        }
    }
}
