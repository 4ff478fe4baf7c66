/*
 * Keeps an INI file as a section-to-key-to-value dictionary. Load parses the file line by line,
 * SetValue creates sections on demand, and Save rewrites the whole file from the dictionary. Lines
 * without '=' are therefore not written back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace monitor
{
    public class IniFile
    {
        private Dictionary<string, Dictionary<string, string>> iniFileDictionary;
        private string configFile;

        public IniFile(string configFile)
        {
            this.configFile = configFile;
            iniFileDictionary = new Dictionary<string, Dictionary<string, string>>();
        }

        public static IniFile Load(string configFile)
        {
            IniFile iniFile = new IniFile(configFile);
            using (StreamReader reader = new StreamReader(configFile))
            {
                // The file must open with a section header: section "" is never added, so a key
                // line before any header makes the indexer throw. A header that appears twice
                // makes Add throw.
                string section = "";
                string line = string.Empty;

                while (line != null)
                {
                    line = reader.ReadLine();
                    if (line == null) break;
                    line = line.Trim();

                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = line.Substring(1, line.Length - 2);
                        iniFile.iniFileDictionary.Add(section, new Dictionary<string,string>());
                    } else
                    {
                        // Splits at the first '=' and trims key and value, so "a = b=c" gives
                        // key "a" and value "b=c". Lines without '=' are skipped.
                        int p = line.IndexOf("=");
                        if (p != -1)
                        {
                            string key = line.Substring(0, p).Trim();
                            string value = line.Substring(p + 1, line.Length - p - 1).Trim();
                            // A repeated key in a section overwrites the earlier value.
                            iniFile.iniFileDictionary[section][key] = value;
                        }
                    }
                }
            }

            return iniFile;
        }

        public void Save()
        {
            Save(configFile);
        }
 
        public void Save(string configFile) {
            StreamWriter writer = new StreamWriter(configFile);

            foreach (var pair in iniFileDictionary)
            {
                writer.WriteLine("[{0}]", pair.Key);
                foreach (var pair2 in pair.Value)
                    writer.WriteLine("{0}={1}", pair2.Key, pair2.Value);
            }

            writer.Close();
            // Remembers the new path so that a later parameterless Save writes to it.
            this.configFile = configFile;
        }

        public string GetValue(string section, string key) {
            // Throws KeyNotFoundException when the section or the key is absent.
            return iniFileDictionary[section][key];
        }

        public void SetValue(string section, string key, string value) {
            try
            {
                // Add throws when the section already exists, and the catch keeps its current
                // entries.
                iniFileDictionary.Add(section, new Dictionary<string, string>());
            }
            catch (Exception)
            { }
            iniFileDictionary[section][key] = value;
        }
    }
}
