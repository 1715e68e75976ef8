// Stand-in for I2 Localization's I2.Loc.LocalizationManager and LanguageSourceData. The terms and their
// translations come from one CSV file (header: Term,<language>,<language>...; quoted fields allowed), by
// default "Localization.csv" beside the assemblies; TermsFile points elsewhere (tests). Setting
// CurrentLanguage re-localises every enabled Localize. GetTranslation gives null for an unknown term or an
// empty cell, and replaces {NAME} with the value given by a registered parameter manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Terms are parsed from CSV text into bare language names and string arrays keyed by the
    /// trimmed term, unlike I2, whose LanguageSourceData keeps LanguageData entries and TermData
    /// records loaded from its language source assets. LocalizationManager reads the file only when
    /// Sources is empty, on the first look-up or after TermsFile or a reset clears it. Each source
    /// is then searched in order, with language names matched without regard to case.
    /// </summary>
    public class LanguageSourceData
    {
        /// <summary>
        /// In this stub these are plain names taken from the CSV header, with no language codes,
        /// unlike I2's mLanguages, which holds LanguageData entries.
        /// </summary>
        public List<string> mLanguages = new List<string>();
        public Dictionary<string, string[]> mTerms = new Dictionary<string, string[]>();

        public static LanguageSourceData FromCsv(string csv)
        {
            var source = new LanguageSourceData();
            List<List<string>> rows = ParseCsv(csv);
            if (rows.Count == 0) return source;
            for (int i = 1; i < rows[0].Count; i++) source.mLanguages.Add(rows[0][i].Trim());
            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (row.Count == 0 || string.IsNullOrWhiteSpace(row[0])) continue;
                var translations = new string[source.mLanguages.Count];
                for (int i = 0; i < translations.Length; i++)
                    translations[i] = i + 1 < row.Count ? row[i + 1] : null;
                source.mTerms[row[0].Trim()] = translations;
            }
            return source;
        }

        public string GetTranslation(string term, string language)
        {
            int index = mLanguages.FindIndex(l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
            if (index < 0 || term == null || !mTerms.TryGetValue(term, out string[] translations)) return null;
            string t = translations[index];
            return string.IsNullOrEmpty(t) ? null : t;
        }

        // Comma-separated rows; a field in double quotes may hold commas, line breaks and "" for a quote.
        static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                    continue;
                }
                if (c == '"') { quoted = true; any = true; }
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); any = true; }
                else if (c == '\r') { }
                else if (c == '\n')
                {
                    if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
                    row = new List<string>(); field.Clear(); any = false;
                }
                else { field.Append(c); any = true; }
            }
            if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
            return rows;
        }
    }

    public static class LocalizationManager
    {
        public static readonly List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        public static readonly List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();
        internal static readonly List<Localize> Localizers = new List<Localize>();

        private static string termsFile = Path.Combine(AppContext.BaseDirectory, "Localization.csv");
        private static string currentLanguage = "English";

        static LocalizationManager()
        {
            StandIn.Resetting += () =>
            {
                Sources.Clear();
                ParamManagers.Clear();
                Localizers.Clear();
                currentLanguage = "English";
            };
        }

        // The CSV of terms; setting it drops the loaded terms, so the next look-up reads the new file.
        public static string TermsFile
        {
            get { return termsFile; }
            set { termsFile = value; Sources.Clear(); }
        }

        public static void UpdateSources()
        {
            Sources.Clear();
            if (!File.Exists(termsFile))
            {
                Debug.LogWarning("Localization: terms file not found: " + termsFile);
                return;
            }
            Sources.Add(LanguageSourceData.FromCsv(File.ReadAllText(termsFile)));
        }

        static void EnsureSources()
        {
            if (Sources.Count == 0) UpdateSources();
        }

        public static string CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                string language = GetAllLanguages().Find(l => string.Equals(l, value, StringComparison.OrdinalIgnoreCase));
                if (language == null || language == currentLanguage) return;
                currentLanguage = language;
                LocalizeAll();
            }
        }

        public static bool HasLanguage(string language)
        {
            return GetAllLanguages().Exists(l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
        }

        public static List<string> GetAllLanguages()
        {
            EnsureSources();
            var languages = new List<string>();
            foreach (LanguageSourceData s in Sources)
                foreach (string l in s.mLanguages)
                    if (!languages.Contains(l)) languages.Add(l);
            return languages;
        }

        public static string GetTranslation(string Term)
        {
            EnsureSources();
            foreach (LanguageSourceData s in Sources)
            {
                string t = s.GetTranslation(Term, currentLanguage);
                if (t != null) return ApplyLocalizationParams(t);
            }
            return null;
        }

        // {NAME} takes the first non-null value a registered parameter manager gives; otherwise it stays.
        static string ApplyLocalizationParams(string text)
        {
            int start = 0;
            while ((start = text.IndexOf('{', start)) >= 0)
            {
                int close = text.IndexOf('}', start + 1);
                if (close < 0) break;
                string name = text.Substring(start + 1, close - start - 1);
                string value = null;
                foreach (ILocalizationParamsManager m in ParamManagers.ToArray())
                    if ((value = m.GetParameterValue(name)) != null) break;
                if (value == null) { start = close + 1; continue; }
                text = text.Substring(0, start) + value + text.Substring(close + 1);
                start += value.Length;
            }
            return text;
        }

        public static void LocalizeAll()
        {
            foreach (Localize l in Localizers.ToArray())
                if (l != null && l.isActiveAndEnabled) l.OnLocalize();
        }
    }
}
