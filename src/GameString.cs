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
}
