/*
 * Drives the side navigation drawer for screens that have a menu. HandleMenu filters and orders
 * the menu components, builds a MenuListAdapter from the view model's list and wires up the drawer
 * openers. OnResume and OnPause attach and detach the adapter's row-click and language events. Row
 * clicks go to view-model commands, the history screen, a read-only EULA dialog or a tap-counted
 * app close. The EULA dialog is built in steps: its content is inflated and the web page starts
 * loading, and the dialog is shown only when the page client calls back. Camera permission
 * handling decides whether the scanner starts.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.devices.api;
using Exception = System.Exception;
using String = System.String;

namespace com.mivalin.android.core
{
    [Activity(Label = "MenuableActivity")]
    public abstract partial class MenuableActivity<TViewModel> : BaseView<TViewModel>, DrawerLayout.IDrawerListener where TViewModel : MenuViewModel
    {
        /// <summary>
        /// Time by which the next tap must arrive to continue a sequence. The admin and close-app
        /// counters share it, so a tap for either one extends the same window.
        /// </summary>
        TimeSpan nextTapDeadline;
        /// <summary>
        /// Last countdown toast. It is cancelled before the next one is shown so toasts do not
        /// queue up.
        /// </summary>
        Toast tapToast;
        /// <summary>
        /// Taps left before the app is unloaded; a tap that arrives after the deadline resets it to
        /// 10.
        /// </summary>
        int closingAppCount;
        /// <summary>
        /// Taps left before admin mode is stored; a tap that arrives after the deadline resets it
        /// to 8.
        /// </summary>
        int adminTapCount;
        /// <summary>
        /// Longest gap, in milliseconds, allowed between taps of one sequence.
        /// </summary>
        const long doublePressInterval_ms = 1500;
        AlertDialog eulaDialog;
        View EulaContentView;
        ListView menuListView;
        MenuListAdapter menuAdapter;

        /// <summary>
        /// Must run after the layout is set, because it looks views up by id. The filtered list
        /// goes to ReOrderMenu before handleMenuList reads ViewModel.components to build the
        /// adapter. The tap deadline is set to now so the first tap starts a fresh sequence.
        /// </summary>
        protected void HandleMenu(List<MenuComponent> componnents)
        {
            var version = FindViewById<TextView>(Resource.Id.versionTextView);
            // Adds a prefix to the label's layout text; in minimal-menu mode the next step may
            // append the user id after it.
            version.Text = "App by Mivalin " + version.Text;

            componnents = RemoveComponnentForMinimalMenu(componnents);

            ViewModel.ReOrderMenu(componnents);

            handleMenuList();

            handleDrawer();

            CheckAdmin();

            nextTapDeadline = DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// The adapter is both the list's data source and its item-click listener; its events are
        /// attached in OnResume.
        /// </summary>
        void handleMenuList()
        {
            menuListView = FindViewById<ListView>(Resource.Id.menuListView);
            menuAdapter = new MenuListAdapter(ViewModel.components, this);
            menuListView.OnItemClickListener = menuAdapter;
            menuListView.Adapter = menuAdapter;
        }

        void handleDrawer()
        {
            var mainDrawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            mainDrawer.AddDrawerListener(this);

            var navOpener = FindViewById<LinearLayout>(Resource.Id.navBtnLayout);
            // A layout may have either drawer opener or none; each one found opens the start-side
            // drawer.
            if(navOpener != null)
            {
                navOpener.SetOnClickListener(new ButtonOnClickListener(() => mainDrawer.OpenDrawer((int)GravityFlags.Start)));
            }

            var menuHeaderBtn = FindViewById<RelativeLayout>(Resource.Id.menuLayout);
            if(menuHeaderBtn != null)
            {
                menuHeaderBtn.SetOnClickListener(new ButtonOnClickListener(() => mainDrawer.OpenDrawer((int)GravityFlags.Start)));
            }
        }

        #region Menu Actions

        /// <summary>
        /// Counts rapid taps toward admin mode. A tap after the deadline restarts the count at 8,
        /// and each later tap within 1.5 s lowers it, with a countdown toast once it is under 3.
        /// Trace: ten quick taps take the count 8, 7, …, 0, -1 with toasts "2", "1", "0", so the
        /// tenth tap stores isAdmin = true in the private "Admin" preferences and calls CheckAdmin.
        /// </summary>
        void becomeAdminTap()
        {
            var currentTime = DateTime.Now.TimeOfDay;
            // Compare returns 1 only when the current time is strictly later than the deadline.
            if(TimeSpan.Compare(currentTime, nextTapDeadline) == 1)
            {
                nextTapDeadline = currentTime.Add(TimeSpan.FromMilliseconds(doublePressInterval_ms));
                adminTapCount = 8;
            }
            else
            {
                nextTapDeadline = currentTime.Add(TimeSpan.FromMilliseconds(doublePressInterval_ms));

                if(tapToast != null)
                {
                    tapToast.Cancel();
                }

                if(adminTapCount < 3)
                {
                    tapToast = Toast.MakeText(this, "Admin mode in " + adminTapCount + " ...", ToastLength.Short);
                    tapToast.Show();
                }

                adminTapCount--;
            }

            if(adminTapCount < 0)
            {
                var editor = this.GetSharedPreferences("Admin", FileCreationMode.Private).Edit();
                editor.PutBoolean("isAdmin", true);
                // Commit writes synchronously, so the flag is stored before CheckAdmin runs.
                editor.Commit();
                CheckAdmin();
            }
        }

        /// <summary>
        /// Handles a row raised by the adapter. Boolean.Parse throws unless the config value is
        /// "true" or "false", so the keys read for Transaction and Cart must hold one of those.
        /// Cart, Reset and NewOrder are ignored while the view model is loading. Components with no
        /// case do nothing here, and subclasses can override this to handle them.
        /// </summary>
        protected virtual void RowClicked(object sender, MenuComponent component)
        {
            switch(component)
            {
                case MenuComponent.Transaction:
                    // Tapping the transaction row counts toward closing the app only in
                    // minimal-menu mode.
                    var showMinimalMenu = Boolean.Parse(AppConfiguration.Instance.GetConfigForKey(AppConfiguration.Instance.showMinimalMenuOnly));
                    if(showMinimalMenu)
                    {
                        closeApp();
                    }
                    break;

                case MenuComponent.Cart:
                    if(!ViewModel.IsLoading)
                    {
                        string key = AppConfiguration.Instance.allowMultipleCartsKey;
                        string configValue = AppConfiguration.Instance.GetConfigForKey(key);
                        bool allowMultipleCarts = Boolean.Parse(configValue);

                        if(allowMultipleCarts)
                        {
                            ViewModel.AddMultipleCarts.Execute();
                        }
                        else
                        {
                            ViewModel.AddCart.Execute();
                        }
                    }
                    break;

                case MenuComponent.Reset:
                case MenuComponent.NewOrder:
                    if(ViewModel.IsLoading)
                    {
                        return;
                    }
                    ViewModel.GoDelete.Execute();

                    break;

                case MenuComponent.PushOrder:
                    ViewModel.PushOrderToPos.Execute();
                    break;

                case MenuComponent.History:
                    // History opens through the MvvmCross view dispatcher with a default request
                    // for the history view model.
                    var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
                    dispatcher.ShowViewModel(MvxViewModelRequest<HistoricalTransactionsViewModel>.GetDefaultRequest());
                    break;

                case MenuComponent.Eula:
                    EulaClicked();
                    break;

                case MenuComponent.Offline:
                    ViewModel.SwitchToOffline.Execute();
                    break;
            }
        }

        /// <summary>
        /// Applies a language code picked in the spinner. LanguageUtils stores it, and the code
        /// read back builds a Java locale that is set as the default and on the resources. Reload
        /// then shows the view again so its strings are read anew. Both SDK branches end with
        /// UpdateConfiguration on the current Resources.
        /// </summary>
        private void changeLanguage(object sender, String lang)
        {
            LanguageUtils.SetLanguage(lang);
            var locale = new Java.Util.Locale(LanguageUtils.GetLanguage());
            Java.Util.Locale.Default = locale;
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
            {
                Resources.Configuration.Locale = locale;
                CreateConfigurationContext(Resources.Configuration);
                Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
            }
            else
            {
                Resources.Configuration.SetLocale(locale);
                Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
            }
            Reload();
        }

        /// <summary>
        /// Asks the dispatcher to show the view-model type this activity is bound to; subclasses
        /// can override how the reload happens.
        /// </summary>
        protected virtual void Reload()
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<TViewModel>.GetDefaultRequest());
        }

        /// <summary>
        /// Only prepares the dialog: setEulaLanguage starts loading the page, and showEula shows
        /// the dialog when the web client calls back. eulaDialog is assigned first because that
        /// callback uses it.
        /// </summary>
        void EulaClicked()
        {
            eulaDialog = VersionCheck.CreateDialog(this);
            
            setEulaLanguage();

            // Closing the dialog also closes the drawer the EULA row was tapped from.
            var EulaCloseBtn = EulaContentView.FindViewById<Button>(Resource.Id.eulaCloseBtn);
            EulaCloseBtn.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                CloseDrawer();
                eulaDialog.Dismiss();
            }));
        }

        private void setEulaLanguage()
        {
            // A new content view is inflated each time the dialog opens, so listeners and toggle
            // state do not carry over from an earlier dialog.
            EulaContentView = LayoutInflater.Inflate(Resource.Layout.eula_read_only, null);
            var EulaTextWebView = EulaContentView.FindViewById<WebView>(Resource.Id.eulaReadOnlyWebView);
            var language = LanguageUtils.GetLanguage();

            // showEula is passed as the callback, so the dialog appears only after the client
            // invokes it for this page.
            EulaTextWebView.SetWebViewClient(new SmartWebViewClient(showEula));
            // The asset file name comes from the current language code, e.g. eula_en.html for
            // "en".
            EulaTextWebView.LoadUrl("file:///android_asset/eula_" + language + ".html");

            var EulaTitle = EulaContentView.FindViewById<TextView>(Resource.Id.eulaTitle);
            // Shrinks the title by 1 dip for each character beyond 8. A 12-character title gets 28
            // - 4 = 24 dip; titles shorter than 8 characters keep the layout size.
            if (EulaTitle.Text.Length >= 8)
                EulaTitle.SetTextSize(ComplexUnitType.Dip, 28 - (EulaTitle.Text.Length - 8));

            // Boolean.Parse throws unless the localized string is "true" or "false".
            var shouldChangeEulaLanguage = System.Boolean.Parse(LanguageUtils.LocalizedString("shouldChangeEulaLanguage"));
            if (shouldChangeEulaLanguage)
            {
                var EulaToggleLanguage = EulaContentView.FindViewById<ToggleButton>(Resource.Id.chkState);
                EulaToggleLanguage.Visibility = ViewStates.Visible;
                // The toggle and eulaEnglishLang are set exactly when the current language is
                // "en", so they match the page just loaded.
                if (language != "en")
                {
                    EulaToggleLanguage.Checked = false;
                    eulaEnglishLang = false;
                }
                else
                {
                    EulaToggleLanguage.Checked = true;
                    eulaEnglishLang = true;
                }
                // With only one language there is nothing to switch to, so the toggle is shown but
                // disabled.
                if (!LanguageUtils.HasManyLanguages())
                    EulaToggleLanguage.Enabled = false;
                EulaToggleLanguage.SetOnClickListener(new ButtonOnClickListener(() => setEulaInternalLanguage()));
            }
        }

        /// <summary>
        /// Called from the web client once the EULA page is ready. The window is sized after Show,
        /// from the activity's content view: a 1080 × 1920 content area gives a 1040 × 1840 dialog.
        /// </summary>
        private void showEula()
        {
            eulaDialog.SetView(EulaContentView);
            // Only the close button dismisses the dialog; touches outside it are ignored.
            eulaDialog.SetCanceledOnTouchOutside(false);
            EulaContentView.LayoutDirection = LayoutDirection.Locale;
            eulaDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            eulaDialog.Show();

            WindowManagerLayoutParams lp = new WindowManagerLayoutParams();
            lp.CopyFrom(eulaDialog.Window.Attributes);
            View view = FindViewById(Android.Resource.Id.Content);
            lp.Width = view.Width - 40;
            lp.Height = view.Height - 80;
            eulaDialog.Window.Attributes = lp;
        }

        /// <summary>
        /// Switches the EULA between English and the app language. When English is showing,
        /// IEulaLocalization restores the localized content; otherwise the English asset and fixed
        /// English labels are loaded. The flag is flipped last so it describes what is now on
        /// screen.
        /// </summary>
        private void setEulaInternalLanguage()
        {
            var EulaTextWebView = EulaContentView.FindViewById<WebView>(Resource.Id.eulaReadOnlyWebView);
            var EulaTitle = EulaContentView.FindViewById<TextView>(Resource.Id.eulaTitle);
            var EulaCloseBtn = EulaContentView.FindViewById<Button>(Resource.Id.eulaCloseBtn);

            if (eulaEnglishLang)
            {
                var eulaLocalization = Mvx.Resolve<IEulaLocalization>();
                eulaLocalization.HandleEulaLanguage(EulaContentView);
            }
            else
            {
                EulaTextWebView.LoadUrl("file:///android_asset/eula_en.html");
                EulaTitle.Text = "EULA";
                EulaCloseBtn.Text = "Close";
                EulaTitle.SetTextSize(ComplexUnitType.Dip,30);
            }

            eulaEnglishLang = (!eulaEnglishLang);
        }

        /// <summary>
        /// Request code that ties RequestPermissions to its branch in OnRequestPermissionsResult.
        /// </summary>
        private readonly int REQUEST_CAMERA = 1;

        private void RequestCameraPermissionAsync()
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.Camera))
            {
                // Provide an additional rationale to the user if the permission was not granted
                // and the user would benefit from additional context for the use of the permission.
                // For example if the user has previously denied the permission.
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer
                (
                    (result) =>
                    {
                        if (result)
                        {
                            ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
                        }
                        else
                        {
                            // If the user declines the rationale, a camera-required popup is
                            // shown, and its callback finishes this activity and those below it in
                            // the task.
                            Mvx.Resolve<ISmartPopup>().PopupDisplayer(new CameraPermissionRequiredSmartException(), ViewModel, obj => FinishAffinity());
                        }
                    },
                    new CameraPermissionRequiredSmartException(), ViewModel, LanguageUtils.LocalizedString("okBtn"), LanguageUtils.LocalizedString("exit")
                );

                return;
            }

            // Camera permission has not been granted yet. Request it directly.
            ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
        }

        /// <summary>
        /// Starts the scanner resolved from the container only when the single requested permission
        /// was granted. A denial, or an empty result as when the request is interrupted, shows the
        /// popup and finishes the task's activities. Other request codes go to the base class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == REQUEST_CAMERA)
            {
                if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    Mvx.Resolve<IScanner>().Start();
                }
                else
                {
                    Mvx.Resolve<ISmartPopup>().PopupDisplayer(new CameraPermissionRequiredSmartException(), ViewModel, obj => FinishAffinity());
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Whether the EULA dialog currently shows English; setEulaLanguage sets it and
        /// setEulaInternalLanguage flips it.
        /// </summary>
        private bool eulaEnglishLang = true;

        /// <summary>
        /// Counts rapid taps on the transaction row toward unloading the app, using the same
        /// deadline and toast as the admin counter. A tap after the deadline sets the count to 10,
        /// and each tap within 1.5 s lowers it, with toasts "2" and "1" near the end. The eleventh
        /// quick tap reaches 0 and calls IAppUnloader.Unload.
        /// </summary>
        private void closeApp()
        {
            var currentTime = DateTime.Now.TimeOfDay;
            if (TimeSpan.Compare(currentTime, nextTapDeadline) == 1)
            {
                nextTapDeadline = currentTime.Add(TimeSpan.FromMilliseconds(doublePressInterval_ms));
                closingAppCount = 10;
            }
            else
            {
                nextTapDeadline = currentTime.Add(TimeSpan.FromMilliseconds(doublePressInterval_ms));

                if (tapToast != null)
                {
                    tapToast.Cancel();
                }

                if (closingAppCount < 3)
                {
                    tapToast = Toast.MakeText(this, "Closing app in " + closingAppCount + " ...", ToastLength.Short);
                    tapToast.Show();
                }

                closingAppCount--;
            }

            // Tests equality, not less-than: the unload fires once when the count lands on 0, and
            // one more quick tap moves it to -1 without unloading again.
            if (closingAppCount == 0)
            {
                Mvx.Resolve<IAppUnloader>().Unload();
            }
        }

        /// <summary>
        /// Sends the user to the splash screen through IReleaseOrder when no app user is set, and
        /// traces which activity did so.
        /// </summary>
        private void showSplashIfNecessary()
        {
            if (AppManager.instance.appUser == null)
            {
                Mvx.Resolve<IReleaseOrder>().ShowSplashScreen();
                Mvx.Trace("App user is null in " + LocalClassName + "\nGoing to splash screen");
            }
        }

        #endregion

        #region Scanner Helpers

        /// <summary>
        /// Starts the given scanner at once unless the camera permission is missing and the
        /// container's scanner has a view. Only in that case is permission requested, and
        /// OnRequestPermissionsResult then starts the container's scanner rather than the one
        /// passed in.
        /// </summary>
        protected void AskCameraPermissionIfNeeded(IScanner scanner)
        {
            var hasPermission = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted;
            var hasScannerView = Mvx.Resolve<IScanner>().GetScannerView() != null;

            if (!hasPermission && hasScannerView)
            {
                RequestCameraPermissionAsync();
            }
            else
            {
                scanner.Start();
            }
        }

        #endregion

        #region Drawer Stuff

        protected void CloseDrawer()
        {
            var mainDrawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            if(mainDrawer.IsDrawerOpen((int)GravityFlags.Start))
            {
                mainDrawer.CloseDrawer((int)GravityFlags.Start);
            }
        }

        public virtual void OnDrawerClosed(View drawerView)
        {
        }

        /// <summary>
        /// Redraws the rows when the menu holds Items or AdminInterventions, whose counts GetView
        /// reads fresh; with both present the adapter is notified twice. The null-conditional
        /// covers a drawer opened before HandleMenu built the adapter.
        /// </summary>
        public virtual void OnDrawerOpened(View drawerView)
        {
            var itemsIndex = ViewModel.components.IndexOf(MenuComponent.Items);

            if(itemsIndex != -1)
            {
                menuAdapter?.NotifyDataSetChanged();
            }

            var interventionsIndex = ViewModel.components.IndexOf(MenuComponent.AdminInterventions);

            if(interventionsIndex != -1)
            {
                menuAdapter?.NotifyDataSetChanged();
            }
        }

        public void OnDrawerSlide(View drawerView, float slideOffset)
        {
        }

        public void OnDrawerStateChanged(int newState)
        {
        }

        #endregion

        /// <summary>
        /// Subscribes the adapter's events on each resume, and OnPause removes them, so each
        /// handler is attached once. If HandleMenu has not built the adapter yet, nothing is
        /// attached.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if(menuAdapter == null)
            {
                return;
            }

            menuAdapter.RowClicked += RowClicked;
            menuAdapter.LanguageSelected += changeLanguage;
        }

        protected override void OnPause()
        {
            base.OnPause();

            if(menuAdapter == null)
            {
                return;
            }

            menuAdapter.RowClicked -= RowClicked;
            menuAdapter.LanguageSelected -= changeLanguage;
        }

        // Helper methods
        List<MenuComponent> RemoveComponnentForMinimalMenu(List<MenuComponent> componnents)
        {
            // Changes the list passed in and returns that same instance. TryParse leaves the flag
            // false when the config value is missing or not a boolean. In minimal mode, History
            // and Eula are removed (List.Remove drops only the first match and ignores values that
            // are absent), and the user id is appended to the version label after " | ".
            bool shouldShowMinimalMenuOnly;
            Boolean.TryParse(AppConfiguration.Instance.GetConfigForKey(AppConfiguration.Instance.showMinimalMenuOnly),
                out shouldShowMinimalMenuOnly);

            if (shouldShowMinimalMenuOnly)
            {
                componnents.Remove(MenuComponent.History);
                componnents.Remove(MenuComponent.Eula);

                var version = FindViewById<TextView>(Resource.Id.versionTextView);
                if (AppManager.instance.appUser != null)
                {
                    version.Text += " | " + AppManager.instance.appUser.id;
                }
            }

            return componnents;
        }
    }
}
