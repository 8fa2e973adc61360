using System;
using System.Collections.Generic;

public static class CommonMethod
{
	/// <summary>
	/// The name=value pairs after the first '?' or '#' (or of the whole text), joined by '&'.
	/// </summary>
	public static Dictionary<string, string> GetURLParameter(string url)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		string query = url.Substring(url.IndexOfAny(new char[] { '?', '#' }) + 1);
		foreach (string pair in query.Split('&'))
		{
			string[] nameValue = pair.Split(new char[] { '=' }, 2);
			if (nameValue[0] != string.Empty)
			{
				parameters[nameValue[0]] = nameValue.Length > 1 ? Uri.UnescapeDataString(nameValue[1]) : string.Empty;
			}
		}
		return parameters;
	}
}
