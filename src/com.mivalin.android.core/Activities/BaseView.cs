/*
 * A base activity for the app's MvvmCross screens, exposing the view model as its concrete type.
 * On creation it applies the status-bar theme, re-applies the language stored by ILanguageUtil and
 * sets the window's layout direction. While the activity is resumed it subscribes the view model's
 * ReturnToSplash to the charger listener's OnEntered event. On pause it hides the shared HUD and
 * clears that subscription. It also provides helpers for applying a font to a view tree,
 * converting dp to pixels, checking whether a package is in the foreground and closing the soft
 * keyboard when Done is pressed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Android.Views.InputMethods;
using Cirrious.CrossCore;
using Shared;


namespace com.mivalin.android.core
{
    public abstract partial class BaseView<TViewModel> : MvxActivity,IBaseView<TViewModel> where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Hides the untyped base property. The getter casts, so a view model of any other type
        /// throws InvalidCastException on read.
        /// </summary>
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before base.OnCreate so that it takes effect before any content
            // view is inflated.
            SetTheme(Resource.Style.StatusBarThemed);
            base.OnCreate(bundle);

            // resizeAdjust the window to allow space for the SoftInput view.
            Window.ClearFlags(WindowManagerFlags.Fullscreen);

            // On every creation, the language read back from ILanguageUtil is passed into its
            // SetLanguage.
            ILanguageUtil languageUtils = Mvx.Resolve<ILanguageUtil>();
            languageUtils.SetLanguage(languageUtils.GetLanguage());

            // The direction is forced only when the SDK check passes. The language code "he" gives
            // right-to-left, and any other code gives left-to-right.
            if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.M)) {
                if (LanguageUtils.GetLanguage().Equals("he"))
                {
                    Window.DecorView.LayoutDirection = Android.Views.LayoutDirection.Rtl;
                }
                else
                {
                    Window.DecorView.LayoutDirection = Android.Views.LayoutDirection.Ltr;
                }
            }

        }

        /// <summary>
        /// Loads one typeface from assets, using the bold or regular font name from
        /// ILocalizationUtil, and sets it on every TextView under the view, recursing into nested
        /// ViewGroups. With no view given, it starts at the first child of the activity's content
        /// frame. Each recursive call loads the font file again.
        /// </summary>
        public void overrideFonts(bool bold, View view = null)
        {
            if (view == null) {
                view = ((ViewGroup)FindViewById(Android.Resource.Id.Content)).GetChildAt(0);
            }
            Typeface currentFont = null;
            ILocalizationUtil localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            if (bold)
            {
                currentFont = Typeface.CreateFromAsset(Assets, localizationUtil.GetBoldFontName());
            }
            else {
                currentFont = Typeface.CreateFromAsset(Assets, localizationUtil.GetRegularFontName());
            }
            

            if (view is ViewGroup)
            {
                ViewGroup vg = view as ViewGroup;
                for (int i = 0; i < vg.ChildCount; i++)
                {
                    View child = vg.GetChildAt(i);

                    if (child is TextView)
                    {
                        ((TextView)child).Typeface = currentFont;

                    }
                    else if (child is ViewGroup)
                        overrideFonts(bold, child);
                }
            }
            else
            {
                if (view is TextView)
                    ((TextView)view).Typeface = currentFont;
                if (view is Button)
                    ((Button)view).Typeface = currentFont;
            }

        }

        private void setBrightness() {
            try
            {
                // This changes the system-wide brightness mode to automatic before pinning this
                // window at 0.55 brightness. Any failure, such as missing settings-write
                // permission, is only logged.
                int mode = Android.Provider.Settings.System.GetInt(ContentResolver, Android.Provider.Settings.System.ScreenBrightnessMode);
                if (mode != (int)Android.Provider.ScreenBrightness.ModeAutomatic) {
                    Android.Provider.Settings.System.PutInt(ContentResolver, Android.Provider.Settings.System.ScreenBrightnessMode, (int)Android.Provider.ScreenBrightness.ModeAutomatic);
                }

                WindowManagerLayoutParams lp = Window.Attributes;
                lp.ScreenBrightness = 0.55f;
                Window.Attributes = lp;
            }
            catch (Exception e) {
                Mvx.Warning("Failed overriding phone brightness settings", e);
            }
        }

        public bool isForeground(string packageName)
        {
            return Mvx.Resolve<IAppForeground>().IsAppForeground(packageName);
        }

        /// <summary>
        /// For example, 16 dp at density 2.625 gives 42.0, which rounds to 42 px.
        /// </summary>
        public int convertDpToPixel(float dp)
        {
            float density = Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The handler stays attached only between OnResume and OnPause, so the charger event
            // reaches only the activity that is in front.
            IChargerListener listener = Mvx.Resolve<IChargerListener>();
            listener.OnEntered += ViewModel.ReturnToSplash;
        }

        protected override void OnPause()
        {
            // The HUD is hidden before pausing so that it does not outlive this screen.
            Mvx.Resolve<IHud>().Hide();
            base.OnPause();

            // Assigning null drops every subscriber, not just this activity's handler.
            Mvx.Resolve<IChargerListener>().OnEntered = null;
        }

        protected void CloseKeyboardOnDonePressed(object sender, TextView.EditorActionEventArgs e)
        {
            switch (e.ActionId)
            {
                // Any IME action other than Done is ignored.
                case ImeAction.Done:
                    CloseKeyboard();
                    break;
            }
        }

        private void CloseKeyboard()
        {

            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            var view = CurrentFocus;
            // When nothing has focus, a new View is created so that a window token can still be
            // passed.
            if (view == null) view = new View(this);
            imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            imm.ShowSoftInputFromInputMethod(view.WindowToken, 0);
        }
    }
}
