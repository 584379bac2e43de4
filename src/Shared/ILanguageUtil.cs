/*
 * Looks up localized strings by key, sets or reads the current language, and switches between
 * local and international.
 */
namespace Shared
{
    public interface ILanguageUtil
    {
        string LocalizedString(string key);
        void SetLanguage(string language);
        string GetLanguage();
        void SetLocalLanguage();
        void SetInternationalLanguage();
        bool HasManyLanguages();
        string GetLongLanguage();
    }
}
