using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Interface texts of the player's language: key=value lines in Resources/locale/&lt;locale&gt;.txt,
/// plus the labels the server sends.
/// </summary>
public static class LocaleManager
{
	public static string current_locale = "en";

	static readonly Dictionary<string, string> literals = new Dictionary<string, string>();
	// Languages whose letters the default font lacks.
	static readonly string[] unicode_locales = { "zh", "ja", "ko" };

	public static bool isUnicode
	{
		get { return System.Array.IndexOf(unicode_locales, current_locale) >= 0; }
	}

	/// <summary>
	/// Loads the literals of PlayerPrefs "locale" (default "en"); a language without its own file
	/// uses the English one.
	/// </summary>
	public static void loadCurrentLocale()
	{
		current_locale = PlayerPrefs.GetString("locale", "en");
		TextAsset file = (TextAsset)(Resources.Load("locale/" + current_locale, typeof(TextAsset)) ?? Resources.Load("locale/en", typeof(TextAsset)));
		literals.Clear();
		foreach (string line in file.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
				literals[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// The literal for key with each "[name]" replaced by its value (values come as name, value
	/// pairs); the key itself when there is no such literal.
	/// </summary>
	public static string getLiteral(string key, params string[] values)
	{
		string text;
		if (!literals.TryGetValue(key, out text))
			return key;
		for (int i = 0; i + 1 < values.Length; i += 2)
			text = text.Replace("[" + values[i] + "]", values[i + 1]);
		return text;
	}

	public static void setLiteral(string key, string value)
	{
		literals[key] = value;
	}
}
