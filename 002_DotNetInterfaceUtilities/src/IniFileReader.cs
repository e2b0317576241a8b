/*
 * Keeps settings in a text file of [section] headers and key=value lines, re-reading the whole
 * file on every read and write. FindKey locates a key inside its section, ReadSetting returns its
 * trimmed value or a default, and WriteSetting replaces, inserts or appends a line, then writes
 * all lines back. A missing file reads as empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// Reads and writes the settings of an INI file ([section] then key=value lines)
    /// </summary>
    public class IniFileReader
    {
        /// <summary>
        /// The INI file in the data path that names the shop program
        /// </summary>
        public const string PRODUCT_INI_FILENAME = "Product.ini";

        private readonly string filename;

        public IniFileReader(string filename)
        {
            this.filename = filename;
        }

        /// <summary>
        /// The name of the shop program, as its INI file in the data path gives it
        /// </summary>
        public static string GetProductName(string dataPath)
        {
            // Reads Name from the Product section; when the file or key is absent the fallback
            // text is returned.
            return new IniFileReader(Path.Combine(dataPath, PRODUCT_INI_FILENAME)).ReadSetting("Product", "Name", "the shop program");
        }

        public string ReadSetting(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            // The value is everything after the first '=', trimmed; for 'Name = Shop=1' it returns
            // 'Shop=1'.
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public void WriteSetting(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index >= 0)
            {
                // The replaced line is written as key=value with no spaces, so any original
                // spacing or casing of the key is lost.
                lines[index] = key + "=" + value;
            }
            else
            {
                // A new key goes right after the first matching section header; with no such
                // header, a new section and the key are appended at the end.
                int sectionIndex = lines.FindIndex(l => IsSection(l, section));
                if (sectionIndex < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    lines.Insert(sectionIndex + 1, key + "=" + value);
                }
            }
            // The whole file is rewritten, and created if it did not exist.
            File.WriteAllLines(filename, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(filename) ? File.ReadAllLines(filename).ToList() : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return line.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Any header line switches the current section, so keys before the first header
                // are never found. Section and key match case-insensitively, and the first match
                // wins.
                if (line.StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
