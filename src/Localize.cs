using UnityEngine;

/// <summary>
/// ローカライズ
/// Texts come from GameString's table in the system language, or in English where that language
/// has none; the args fill the text's placeholders as in string.Format.
/// </summary>
public static class Localize
{
    /// <summary>
    /// A key with no text gives null.
    /// </summary>
    public static string TryFormat(string key, params object[] args)
    {
        string text = GameString.GetString(key, Application.systemLanguage) ?? GameString.GetString(key, SystemLanguage.English);
        return (text == null) ? null : string.Format(text, args);
    }

    /// <summary>
    /// A key with no text gives an empty string.
    /// </summary>
    public static string Format(this string key, params object[] args)
    {
        return TryFormat(key, args) ?? string.Empty;
    }

    public static string Format(this Strings key, params object[] args)
    {
        return Format(key.ToString(), args);
    }
}
