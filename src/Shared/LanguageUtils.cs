/*
 * Gives shared code one static entry point for localization: each method forwards to a platform
 * ILanguageUtil implementation that is resolved from the MvvmCross container on the first call to
 * any of them and then cached. Text lookups, reading and changing the current language, switching
 * between local and international languages, and checking whether several languages exist all go
 * through that one cached instance. An ILanguageUtil must therefore be registered with Mvx before
 * the first call.
 */
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using Cirrious.CrossCore;

namespace Shared
{
    public class LanguageUtils
    {

        /// <summary>
        /// Shared by all methods. It stays null until the first call, and every later call reuses
        /// the instance resolved then.
        /// </summary>
        private static ILanguageUtil nativeLanguageUtil;

        public static string LocalizedString(string key)
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }


            return nativeLanguageUtil.LocalizedString(key);
        }

        public static void SetLanguage(string language)
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }


            nativeLanguageUtil.SetLanguage(language);


        }

        public static string GetLanguage()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }

            return nativeLanguageUtil.GetLanguage();
        }

        public static void SetLocalLanguage()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }

            nativeLanguageUtil.SetLocalLanguage();

        }

        public static void SetInternationalLanguage()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }

            nativeLanguageUtil.SetInternationalLanguage();

        }

        public static bool HasManyLanguages()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }

            return nativeLanguageUtil.HasManyLanguages();
        }

        public static string GetLongLanguage()
        {
            if (nativeLanguageUtil == null)
            {
                nativeLanguageUtil = Mvx.Resolve<ILanguageUtil>();
            }

            return nativeLanguageUtil.GetLongLanguage();
        }
    }
}
