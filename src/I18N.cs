/*
 * Looks up UI string translations from gettext-style .po files. The first use of Instance scans
 * the relative directory "locale" for every file named lcnpchkmonitor.po. Each file is parsed into
 * a msgid-to-msgstr table and stored under the two-letter language name of the directory just
 * above LC_MESSAGES. The static _ helpers pick the table for a culture's language and return the
 * input unchanged when no table or entry matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.IO;

namespace monitor
{
    public class I18N
    {
        private static I18N instance = null;
        public static I18N Instance
        {
            get
            {
                if (instance == null)
                    instance = new I18N();
                return instance;
            }
        }

        private class TranslationResourceManager
        {
            private SortedList<string, string> entries = new SortedList<string, string>();

            public TranslationResourceManager(string filename)
            {
                StreamReader sr = new StreamReader(filename, System.Text.Encoding.UTF8);
                // State 0 waits for a msgid line. State 1 appends quoted continuation lines to the
                // msgid until a msgstr line arrives. State 2 appends continuation lines to the
                // msgstr until any other line stores the pair.
                int state = 0;
                string msgid = null;
                string msgstr = null;
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    // Only \n, \r, \t and \" are unescaped; other backslash sequences keep their
                    // backslash.
                    line = line.Trim().Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\t", "\t").Replace("\\\"", "\"");
                    switch (state)
                    {
                        case 0: if (line.StartsWith("msgid \""))
                            {
                                string s = line.Substring("msgid \"".Length);
                                // Drops the trailing quote of the trimmed line, so msgid "Apply"
                                // yields Apply.
                                msgid = s.Substring(0, s.Length - 1);
                                state = 1;
                            }
                            break;

                        case 1: if (line.StartsWith("\""))
                            {
                                // A continuation line "abc" contributes abc.
                                string s = line.Substring(1, line.Length - 2);
                                msgid += s;
                            } else if (line.StartsWith("msgstr \"")) {
                                string s = line.Substring("msgstr \"".Length);
                                msgstr = s.Substring(0, s.Length - 1);
                                state = 2;
                            }
                            break;

                        case 2: if (line.StartsWith("\""))
                            {
                                string s = line.Substring(1, line.Length - 2);
                                msgstr += s;
                            } else {
                                try
                                {
                                    // Add throws on a msgid already present, and the empty catch
                                    // keeps the first translation.
                                    entries.Add(msgid, msgstr);
                                }
                                catch (Exception) { }
                                state = 0;
                                msgid = null;
                                msgstr = null;
                            }
                            break;
                    }
                }
                // A file that ends while a msgstr is still open would otherwise lose its last
                // entry.
                if (state == 2)
                    try
                    {
                        entries.Add(msgid, msgstr);
                    }
                    catch (Exception) { }
                sr.Close();
            }

            public string GetTranslation(string s)
            {
                string translation;
                // A missing entry falls back to the untranslated text.
                if (!entries.TryGetValue(s, out translation))
                    return s;
                return translation;
            }
        }

        private SortedList<string, TranslationResourceManager> resources = new SortedList<string, TranslationResourceManager>();

        private I18N()
        {
            if (!Directory.Exists("locale"))
                return;
            foreach (string poFilename in Directory.GetFiles("locale", "lcnpchkmonitor.po", SearchOption.AllDirectories))
            {
                try
                {
                    // Cuts just before the separator that precedes LC_MESSAGES, leaving the path
                    // of the locale directory. A path with no LC_MESSAGES gives a negative length,
                    // which throws, and the catch skips that file.
                    string localeDir = poFilename.Substring(0, poFilename.IndexOf("LC_MESSAGES") - 1);
                    string currCulture = localeDir.Substring(localeDir.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                    // A second file that maps to the same language makes Add throw, so the first
                    // one found is kept.
                    resources.Add(CultureInfo.CreateSpecificCulture(currCulture).TwoLetterISOLanguageName, new TranslationResourceManager(poFilename));
                }
                catch (Exception) { }
            }
        }

        public string GetTranslation(string s, CultureInfo cultureInfo) {
            TranslationResourceManager rm;
            // Matching uses only the two-letter language, so regional cultures such as de-DE and
            // de-AT share one table.
            if (!resources.TryGetValue(cultureInfo.TwoLetterISOLanguageName, out rm))
                return s;
            return rm.GetTranslation(s);
        }
 
        public static string _(string s, CultureInfo cultureInfo)
        {
            return Instance.GetTranslation(s, cultureInfo);
        }

        public static string _(string s)
        {
            // Uses the calling thread's current culture.
            return _(s, Thread.CurrentThread.CurrentCulture);
        }
    }
}
