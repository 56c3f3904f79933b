// Replacement for the SmartLocalization library (outside code, not served by any registry): the
// translations come from Resources/Localization.tsv, a header row of language codes and a row a key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
	}

	public class LanguageManager
	{
		static LanguageManager instance;
		readonly List<string> codes = new List<string>();
		readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
		int current;

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

		LanguageManager()
		{
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.tsv"));
			codes.AddRange(lines[0].Split('\t'));
			for (int i = 1; i < lines.Length; i++)
				if (lines[i].Length > 0)
					rows[lines[i].Split('\t')[0]] = lines[i].Split('\t');
			current = codes.IndexOf("en");
		}

		/// <summary>An unknown or empty code keeps the current language.</summary>
		public void ChangeLanguage(string code)
		{
			if (IsLanguageSupported(code))
				current = codes.IndexOf(code);
		}

		public bool IsLanguageSupported(string code) { return !string.IsNullOrEmpty(code) && code != "key" && codes.Contains(code); }

		public string GetTextValue(string key)
		{
			string[] row;
			return rows.TryGetValue(key, out row) ? row[current] : null;
		}

		/// <summary>The system's UI language where the table has it, else English.</summary>
		public SmartCultureInfo GetSupportedSystemLanguage()
		{
			CultureInfo ui = CultureInfo.CurrentUICulture;
			string code = codes.Find(c => c == ui.Name) ?? codes.Find(c => c == ui.TwoLetterISOLanguageName)
				?? codes.Find(c => c.StartsWith(ui.TwoLetterISOLanguageName + "-"));
			return new SmartCultureInfo { languageCode = IsLanguageSupported(code) ? code : "en" };
		}
	}
}
