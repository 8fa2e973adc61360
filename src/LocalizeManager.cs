using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ローカライズ管理
/// Loads the string table Resources/Strings (CSV: a Key column, then one column per
/// SystemLanguage name) into GameString. An empty cell is a key with no text in that language.
/// </summary>
public class LocalizeManager : MonoBehaviour
{
    void Awake()
    {
        TextAsset table = Resources.Load<TextAsset>("Strings");
        List<List<string>> rows = new CsvReader(new StringBuilder(table.text)).ReadToEnd();
        List<string> header = rows[0];

        for (int r = 1; r < rows.Count; r++)
        {
            for (int c = 1; c < rows[r].Count && c < header.Count; c++)
            {
                if (!string.IsNullOrEmpty(rows[r][c]))
                {
                    SystemLanguage language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), header[c]);
                    GameString.SetString(rows[r][0], language, rows[r][c]);
                }
            }
        }
    }
}
