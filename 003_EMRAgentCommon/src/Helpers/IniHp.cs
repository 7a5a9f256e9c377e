using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EMRAgentCommon.Helpers
{
    /// <summary>
    /// Reads and writes a plain ini file in the program's folder (EMRAgent.ini by default).
    /// Section and key names match without regard to case, as Windows profile files do.
    /// </summary>
    public class IniHp
    {
        private readonly string _path;

        public IniHp(string fileName = "EMRAgent.ini")
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// The value of key in section, or defaultValue when the file, section or key is absent.
        /// </summary>
        public string Get(string section, string key, string defaultValue)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, key, out _);
            if (index < 0) return defaultValue;
            var line = lines[index];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Writes key=value into section, adding the section or key when absent.
        /// </summary>
        public void Set(string section, string key, string value)
        {
            var lines = ReadLines();
            int index = FindKey(lines, section, key, out int sectionEnd);
            var entry = $"{key}={value}";
            if (index >= 0)
                lines[index] = entry;
            else if (sectionEnd >= 0)
                lines.Insert(sectionEnd, entry);
            else
            {
                lines.Add($"[{section}]");
                lines.Add(entry);
            }
            // Written without a byte order mark, as Windows profile files are.
            File.WriteAllBytes(_path, Encoding.Default.GetBytes(string.Join(Environment.NewLine, lines) + Environment.NewLine));
        }

        /// <summary>
        /// "R" reads the key (defaultValue when absent); "W" writes value. Returns the value read
        /// or written.
        /// </summary>
        public string IniFile_WR(string section, string key, string value, string mode, string defaultValue = "")
        {
            if (string.Equals(mode, "W", StringComparison.OrdinalIgnoreCase))
            {
                Set(section, key, value);
                return value;
            }
            return Get(section, key, defaultValue);
        }

        private List<string> ReadLines()
        {
            return File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, Encoding.Default)) : new List<string>();
        }

        /// <summary>
        /// Index of the key's line, or -1; sectionEnd is where a new key of the section goes, or -1
        /// when the section is absent.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection) return -1;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0 || line.StartsWith(";")) continue;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
                sectionEnd = i + 1;
            }
            return -1;
        }
    }
}
