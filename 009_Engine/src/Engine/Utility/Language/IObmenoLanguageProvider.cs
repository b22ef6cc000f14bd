/*
 * Lists the available languages, reports the current language code and name, loads a language by
 * code, and looks up localized statements by group and key or by a single key.
 */
using System;

namespace Engine.Utility.Language
{
    /// <summary>
    /// Provides access to language resources.
    /// </summary>
    public interface IObmenoLanguageProvider
    {
        event EventHandler LanguageChanged;
        ObmenoLanguage[] Languages { get; }
        string LanguageCode { get; }
        string LanguageName { get; }
        void LoadLanguage(string code);
        string GetStatement(string grp, string key);
        string TryGetStatement(string pack, string key, bool returnKey);
        string GetStatement(string Key);
        string GetStatement(string key, bool isFullKey);
    }
}
