using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from Resources/Localization.txt, one "key=text" a line, read once.
/// </summary>
public class LocalizationText
{
    static Dictionary<string, string> _dict;

    /// <summary>
    /// An unknown key gives the key itself.
    /// </summary>
    public static string GetText(string key)
    {
        if (_dict == null)
        {
            _dict = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    _dict[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
            }
        }
        string text;
        return _dict.TryGetValue(key, out text) ? text : key;
    }
}
