// Stand-in for Valheim's Localization: the selected language, and $tokens replaced by their words.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public sealed class Localization
{
    private static readonly Regex Token = new Regex(@"\$(\w+)");
    private readonly Dictionary<string, string> _words = new Dictionary<string, string>();
    private string _language;

    public Localization(string language)
    {
        _language = language;
    }

    public static event Action OnLanguageChange;

    public static Localization instance { get; set; }

    public string GetSelectedLanguage()
    {
        return _language;
    }

    public void SetLanguage(string language)
    {
        _language = language;
        OnLanguageChange?.Invoke();
    }

    public void AddWord(string token, string word)
    {
        _words[token] = word;
    }

    // A token with no word reads as itself, without the $.
    public string Localize(string text)
    {
        return Token.Replace(text, match => _words.TryGetValue(match.Groups[1].Value, out var word) ? word : match.Groups[1].Value);
    }
}
