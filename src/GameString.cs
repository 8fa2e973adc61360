/*
 * Keeps one static two-level table that maps a key to a language and then to a text. SetString
 * fills the table and GetString reads it. The table is created on the first SetString call and is
 * shared by every caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム文字格納
/// </summary>
public class GameString : MonoBehaviour
{
    #region 🔹Field
    private static Dictionary<string, Dictionary<SystemLanguage, string>> sStringMap;
    #endregion

    #region 🔹PublicMethod
    /// <summary>
    /// 文字を登録
    /// </summary>
    public static void SetString(string key, SystemLanguage language, string text)
    {
        if (sStringMap == null)
        {
            sStringMap = new Dictionary<string, Dictionary<SystemLanguage, string>>();
        }
        // A key seen for the first time gets its own language table. A repeated key and language
        // pair simply overwrites the earlier text.
        if (!sStringMap.ContainsKey(key))
        {
            sStringMap[key] = new Dictionary<SystemLanguage, string>();
        }
        sStringMap[key][language] = text;
    }

    /// <summary>
    /// 文字を取得 (null where the key has no text in that language)
    /// </summary>
    public static string GetString(string key, SystemLanguage language)
    {
        Dictionary<SystemLanguage, string> texts;
        string text;
        // Null is also returned before any text has been registered, because the table does not
        // exist yet.
        if (sStringMap != null && sStringMap.TryGetValue(key, out texts) && texts.TryGetValue(language, out text))
        {
            return text;
        }
        return null;
    }
    #endregion
}
