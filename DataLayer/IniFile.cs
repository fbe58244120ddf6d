using System;
using System.Collections.Generic;
using System.IO;

namespace Edison.Repositories.Potens
{
    /// <summary>
    /// An INI file on disk: [SECTION] lines, each followed by its key=value lines. Sections and
    /// keys match whatever their case. The file's path is used exactly as it is given.
    /// </summary>
    public class IniFile : IIniFile
    {
        /// <summary>
        /// Returns the key's value, or "" when the file, the section or the key is missing.
        /// </summary>
        public string ReadString(string file, string section, string key)
        {
            if (!File.Exists(file))
            {
                return "";
            }

            var lines = File.ReadAllLines(file);
            var index = FindKey(lines, section, key, out _);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Sets the key, adding the section or the key where it is missing and keeping the rest of
        /// the file. Returns false when the file can't be read or written.
        /// </summary>
        public bool WriteString(string file, string section, string key, string value)
        {
            try
            {
                var lines = new List<string>(File.Exists(file) ? File.ReadAllLines(file) : new string[0]);
                var entry = key + "=" + value;
                var index = FindKey(lines, section, key, out var sectionEnd);
                if (index >= 0)
                {
                    lines[index] = entry;
                }
                else if (sectionEnd >= 0)
                {
                    lines.Insert(sectionEnd, entry);
                }
                else
                {
                    lines.Add("[" + section + "]");
                    lines.Add(entry);
                }

                File.WriteAllLines(file, lines);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the index of the key's line in the section, or -1. sectionEnd is the index just
        /// after the section's last non-blank line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            var inSection = false;
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    var equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }

                    sectionEnd = i + 1;
                }
            }

            return -1;
        }
    }
}
