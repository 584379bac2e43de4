/*
 * Looks up localized strings by resource name and stores the chosen language in shared
 * preferences. The supported languages come from a comma-separated string resource. Its first
 * entry is the default and local language, its second the international one. Construction
 * reapplies the saved language to the system configuration.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.Views;
using Shared;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Webkit;
using Java.Util;
using Cirrious.MvvmCross;

namespace com.mivalin.android.core
{
	public class LanguageUtil : ILanguageUtil
	{
		private Context context;
		private ISharedPreferences prefs;
		private string[] languages;

		public LanguageUtil(Context context)
		{
			this.context = context;

			this.languages = context.Resources.GetString(com.mivalin.android.core.Resource.String.languages).Split(',');
			prefs = context.GetSharedPreferences("Mivalin", FileCreationMode.Private);
			this.SetLanguage(GetLanguage());
		}

		public string LocalizedString(string key)
		{
			Context context = getCurrentContext();
			try
			{
				// The key is looked up by reflection as a field of Resource.String. An unknown key
				// throws, and the key itself is returned instead, so "missingKey" comes back
				// unchanged.
				int resId = (int)typeof(Resource.String).GetField(key).GetValue(null);
				return context.Resources.GetString(resId, key);
			}
			catch
			{
				return key;
			}
		}

		private Context getCurrentContext()
		{
			try
			{
				var target = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
				// Prefers the current top MvvmCross activity, so strings follow its resources. If
				// there is none, or resolving fails, the constructor's context is used.
				return target.Activity as Cirrious.MvvmCross.Droid.Views.MvxActivity ?? context;
			}
			catch
			{
				return context;
			}
		}

		public void SetLanguage(string language)
		{
			// The locale is set on the system configuration and as the Java default, then saved so
			// GetLanguage and the next construction return it.
			Android.Content.Res.Configuration config = Resources.System.Configuration;
            Locale locale = new Locale(language);
            Locale.Default = locale;
            config.Locale = locale;
            config.SetLayoutDirection(locale);

			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutString("Language", language);
			editor.Commit();
		}

		public string GetLanguage()
		{
			return prefs.GetString("Language", languages[0]);
		}

		public void SetLocalLanguage()
		{
			LanguageUtils.SetLanguage(languages[0]);
		}

		public void SetInternationalLanguage() 
		{
			LanguageUtils.SetLanguage(languages[1]);
		}

		public bool HasManyLanguages()
		{
			return languages.Length > 1;
		}

		public string GetLongLanguage()
		{
			var language = GetLanguage();
			// Maps the stored code to a display name. The base language goes through its resource
			// strings, "en" becomes English, and anything else is returned unchanged.
			if (language == LanguageUtils.LocalizedString("baseLanguageShort"))
				language = LanguageUtils.LocalizedString("baseLanguageLong");
			else if (language == "en")
				language = "English";
			return language;
		}
	}
}
