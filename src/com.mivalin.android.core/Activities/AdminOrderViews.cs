/*
 * Android admin screens for handling orders, built as MvvmCross activities with view models. A
 * cart-scan activity moves a shared scanner view into its layout on resume and takes it out on
 * pause. An order-list activity shows animated search and filter overlays, has pull-to-refresh,
 * and binds its count and store-name labels to the view model. An order-page activity swaps
 * fragments into one container and toggles a dots menu. Most animations start an alpha fade at
 * once, then a background task sleeps about as long as the fade and sets the final visibility on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Support.V4.Content;
using Shared;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Views;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using Android.Graphics;
using Android.Media;
using System.Threading;
using System.Runtime.CompilerServices;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Row holder for a checkbox list. It looks up four subviews but listens only to the checkbox,
    /// and forwards each tap to the supplied IClickListener with the row's adapter position and the
    /// checkbox's state after the tap.
    /// </summary>
    public class AdminOrderFilterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        /// <summary>
        /// May be null. OnClick uses a null-conditional call, so a holder built without a listener
        /// ignores taps.
        /// </summary>
        protected IClickListener clickListener;

        public CheckBox checkbox;
        public View statusView;
        public TextView currencyTextView;
        public ImageView validatedImageView;


        public AdminOrderFilterViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            checkbox = itemView.FindViewById<CheckBox>(Resource.Id.checkbox);
            statusView = itemView.FindViewById<View>(Resource.Id.statusView);
            currencyTextView = itemView.FindViewById<TextView>(Resource.Id.currencyTextView);
            validatedImageView = itemView.FindViewById<ImageView>(Resource.Id.validatedImageView);

            // Only the checkbox reports taps. Taps elsewhere on the row are not forwarded.
            checkbox.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is passed through unchanged, so while the row is being removed or
            // rebound it can be RecyclerView.NoPosition (-1).
            this.clickListener?.OnCheckedChange(checkbox, AdapterPosition, checkbox.Checked);
        }
    }

    [Activity(Label = "AdminScanCartView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class AdminScanCartView : AdminMenuableActivity<AdminScanCartViewModel>
    {
        /// <summary>
        /// Resolved once in OnViewModelSet and reused on every resume. OnScanned is added in
        /// InitializeScanner and removed in DeInitializeScanner.
        /// </summary>
        IScanner scanner;
        /// <summary>
        /// Uses an "as" cast, so this is null if the scanner's view is not a RelativeLayout; the
        /// scanner-view steps then use null-conditional calls.
        /// </summary>
        RelativeLayout scannerView;
        /// <summary>
        /// Replaced with a new instance on every resume and removed again on pause, so overlays do
        /// not pile up inside scannerView.
        /// </summary>
        ScanAnimation scanAnimationView;


        /// <summary>
        /// SetContentView must come before setNavBar, overrideFonts and every FindViewById, because
        /// these look up views in the inflated layout. The scanner is only resolved here; it is
        /// attached in OnResume.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            SetContentView(Resource.Layout.admin_scan_cart_root_view);

            setNavBar();
            overrideFonts(false, null);

            scanner = Mvx.Resolve<IScanner>();
            scannerView = scanner.GetScannerView() as RelativeLayout;

            // The web view is set up only if the layout has one. It plays a local asset animation,
            // with zoom and scrollbars off and a custom touch listener.
            WebView webView = FindViewById<WebView>(Resource.Id.scanCartWebView);
            if (webView != null)
            {
                webView.Settings.LoadWithOverviewMode = true;
                webView.SetOnTouchListener(new WebViewOnTouchListener());
                webView.Settings.UseWideViewPort = true;
                webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                webView.Settings.BuiltInZoomControls = false;
                webView.SetScrollContainer(false);
                webView.HorizontalScrollBarEnabled = false;
                webView.VerticalScrollBarEnabled = false;
                webView.LoadUrl("file:///android_asset/scan_cart_anim.html");
            }

            HandleMenu(ViewModel.adminComponents);
        }

        /// <summary>
        /// Called from OnResume. It gives the scanner view a parent in this layout, adds a fresh
        /// animation overlay, limits the scanner to cart barcodes and subscribes to scans.
        /// DeInitializeScanner undoes each of these steps on pause, so a resume/pause cycle leaves
        /// one subscription.
        /// </summary>
        void InitializeScanner()
        {
            LinearLayout scannerWrapLayout = (LinearLayout)FindViewById(Resource.Id.scanAreaLinearLayout);

            // remove scannerView from it's potential previous parent
            if (scannerView?.Parent != null)
            {
                (scannerView.Parent as LinearLayout)
                    .RemoveView(scannerView);
            }

            // move the scannerview to the wrapping layout
            if (scannerView != null) scannerWrapLayout.AddView(scannerView);

            scanAnimationView = new ScanAnimation(this);
            scannerView?.AddView(scanAnimationView);

            // Only SuperMarketCart barcodes are set as scan types.
            scanner.SetTypes(new List<BarcodeType>() { BarcodeType.SuperMarketCart });
            // Added on each resume and removed on each pause. Without the removal, DidScanBarcode
            // would run once for every time the activity had resumed.
            scanner.OnScanned += DidScanBarcode;

            // ask camera permission
            AskCameraPermissionIfNeeded(scanner);
        }

        /// <summary>
        /// RemoveViews(2, ChildCount - 2) keeps the scanner view's first two children and drops
        /// everything added after them. For example, with three children (two of its own plus the
        /// overlay), it removes one view starting at index 2.
        /// </summary>
        void DeInitializeScanner()
        {
            scannerView?.RemoveViews(2, scannerView.ChildCount - 2);

            // Covers the case where the overlay was not among the removed views. If scannerView
            // was null, the overlay was never added, its Parent is null, and this is skipped.
            if (scanAnimationView.Parent != null)
            {
                scannerView.RemoveView(scanAnimationView);
            }

            // turn off of the scanner 
            scanner.OnScanned -= DidScanBarcode;
            // The handler is removed before Stop, so scan results no longer reach this activity.
            scanner.Stop();
        }

        /// <summary>
        /// The scanner is paused before the view model handles the barcode, so one scan is
        /// delivered per detection. Nothing in this class resumes it.
        /// </summary>
        void DidScanBarcode(object sender, SmartBarcode barcode)
        {
            scanner.Pause();

            ViewModel.DidScanCart(barcode);
        }

        /// <summary>
        /// Back asks the view model to open the orders screen instead of calling the base method,
        /// so the activity is not finished here.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.GoOrders();
        }

        protected override void OnResume()
        {
            base.OnResume();

            InitializeScanner();
        }

        protected override void OnPause()
        {
            base.OnPause();

            DeInitializeScanner();
        }
    }

    [Activity(Label = "Dashboard", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AdminOrderListView : AdminMenuableActivity<AdminOrderListViewModel>
    {
        /// <summary>
        /// Nav-bar and overlay views are filled in by setNavBar and then used by the show/hide
        /// methods and by search.
        /// </summary>
        RelativeLayout normalHeader;
        LinearLayout searchHeader;
        EditText searchEditText;
        TextView activeOrderTextView, storeNameTextView;
        Button clearButton;
        RelativeLayout filterRelativeLayout;

        /// <summary>
        /// Binding target for the view model's order count. The setter stores nothing; it only
        /// renders the label. With value 5 and no filter, the label is "&lt;b&gt;5&lt;/b&gt; "
        /// followed by the active-orders text, turned into bold styling by Html.FromHtml. When
        /// ordering is inactive, the value is ignored and the service-inactive text is shown. The
        /// getter reads the count straight from the view model.
        /// </summary>
        public int OrderCount
        {
            get
            {
                return ViewModel.orderListModelInspector.Orders.Count;
            }
            set
            {
                if (ViewModel.selectedStoreActivityModelInspector.IsOrderingInActive)
                {
                    activeOrderTextView.Text = LanguageUtils.LocalizedString("serviceInactive");
                }
                else
                {
                    string orderString = ViewModel.orderListModelInspector.IsFiltered ? LanguageUtils.LocalizedString("filteredOrdersNumber") : LanguageUtils.LocalizedString("activeOrdersNumber");
                    string output = $"<b>{value}</b> {orderString}";
                    activeOrderTextView.TextFormatted = Html.FromHtml(output);
                }
            }
        }

        /// <summary>
        /// clearButton is found before overrideFonts(true, clearButton) so that call receives a
        /// real view. setNavBar runs before the bindings, and activeOrderTextView is found before
        /// the OrderCount binding is applied, because applying it can run the setter, which writes
        /// to that view.
        /// </summary>
        protected override void OnViewModelSet()
        {
            SetContentView(Resource.Layout.adminOrderList_root);
            clearButton = FindViewById<Button>(Resource.Id.clearSearchButton);

            overrideFonts(false, null);
            overrideFonts(true, clearButton);
            setNavBar();
            HandleMenu(ViewModel.adminComponents);

            // On a pull, a refresh starts, then a background task checks IsLoading every 250 ms
            // and stops the spinner on the UI thread. If loading takes 600 ms, the checks at 0,
            // 250 and 500 ms see loading, and the spinner stops at about 750 ms.
            var pullToRefresh = FindViewById<SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(
                new PullToRefreshListener(
                    async () =>
                    {
                        ViewModel.Refresh();
                        await Task.Run(() =>
                        {
                            while (ViewModel.IsLoading)
                            {
                                System.Threading.Thread.Sleep(250);
                            }
                            RunOnUiThread(() =>
                            {
                                pullToRefresh.Refreshing = false;
                            });
                        });
                    }));

            activeOrderTextView = FindViewById<TextView>(Resource.Id.activeOrderTextView);

            this.CreateBinding(this).For(v => v.OrderCount).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.OrderCount).Apply();

            storeNameTextView = FindViewById<TextView>(Resource.Id.storeNameTextView);
            this.CreateBinding(storeNameTextView).For(l => l.Text).To<AdminOrderListViewModel>(vm => vm.StoreName).Apply();
        }

        /// <summary>
        /// Both the search header and the filter overlay start hidden with alpha 0, so their first
        /// show fades in from transparent. Tapping the filter overlay itself closes it through
        /// hideFilterView.
        /// </summary>
        void setNavBar()
        {
            normalHeader = FindViewById<RelativeLayout>(Resource.Id.normalNavBarLayout);
            searchHeader = FindViewById<LinearLayout>(Resource.Id.searchNavBarLayout);

            searchHeader.Alpha = 0;
            searchHeader.Visibility = ViewStates.Gone;

            searchEditText = FindViewById<EditText>(Resource.Id.searchTextEdit);
            // showSearch and OnResume remove and re-add this handler, and OnPause and hideSearch
            // remove it, so at most one subscription is active.
            searchEditText.TextChanged += search;
            searchEditText.Hint = LanguageUtils.LocalizedString("orderListSearchHint");
            // The phone input class brings up a numeric-style keypad for the search text.
            searchEditText.InputType = InputTypes.ClassPhone;

            FrameLayout searchImageView = FindViewById<FrameLayout>(Resource.Id.searchImageView);
            searchImageView.SetOnClickListener(new ButtonOnClickListener(showSearch));

            ITopNavBarView nav = Mvx.Resolve<ITopNavBarView>();
            View separatorMenu = base.FindViewById<View>(Resource.Id.separatorMenu);
            View separatorBack = base.FindViewById<View>(Resource.Id.separatorBack);
            separatorMenu.Visibility = nav.GetMenuSeparatorViewStates();
            separatorBack.Visibility = nav.GetBackSeparatorViewStates();

            FrameLayout filterImageView = FindViewById<FrameLayout>(Resource.Id.filterImageView);
            filterImageView.SetOnClickListener(new ButtonOnClickListener(showFilterView));

            filterRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.filterRelativeLayout);
            filterRelativeLayout.Visibility = ViewStates.Gone;
            filterRelativeLayout.Alpha = 0;
            filterRelativeLayout.SetOnClickListener(new ButtonOnClickListener(hideFilterView));

            FrameLayout scanCartImageView = FindViewById<FrameLayout>(Resource.Id.scanCartImageView);
            scanCartImageView.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                ViewModel.GoScanCart();
            }));
        }

        /// <summary>
        /// Cross-fades the normal header out and the search header in over 200 ms. The search
        /// header is made visible first so its fade-in can be seen. The delayed task sleeps
        /// (int)(200 * 1.1f) = 220 ms, just after the fade ends, and then sets the final
        /// visibility.
        /// </summary>
        void showSearch()
        {
            var visibilityChangeDelay = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(visibilityChangeDelay * 1.1f));

                RunOnUiThread(() =>
                {
                    normalHeader.Visibility = ViewStates.Gone;
                    searchHeader.Visibility = ViewStates.Visible;
                });
            });

            searchHeader.Visibility = ViewStates.Visible;

            normalHeader.Animate()
                .Alpha(0)
                .SetDuration(visibilityChangeDelay)
                .Start();

            searchHeader.Animate()
                .Alpha(1)
                .SetDuration(visibilityChangeDelay)
                .Start();

            Button cancelButton = FindViewById<Button>(Resource.Id.cancelButton);
            // The cancel and clear listeners are created again on each show.
            cancelButton.SetOnClickListener(new ButtonOnClickListener(hideSearch));
           
            clearButton.SetOnClickListener(new ButtonOnClickListener(() => {
                searchEditText.Text = "";
            }));
            // Hidden until text is typed; search shows it again for non-empty text.
            clearButton.Visibility = ViewStates.Gone;

            searchEditText.TextChanged -= search;
            searchEditText.TextChanged += search;
            // Focus is set before asking for the soft keyboard, so the keyboard opens for the
            // search field.
            searchEditText.RequestFocus();
            InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            imm.ShowSoftInput(searchEditText, ShowFlags.Implicit);
        }

        /// <summary>
        /// Reverse of showSearch: the normal header fades back in and, after 220 ms, the search
        /// header is set to Gone.
        /// </summary>
        void hideSearch()
        {
            var visibilityChangeDelay = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(visibilityChangeDelay * 1.1f));
                RunOnUiThread(() =>
                {
                    searchHeader.Visibility = ViewStates.Gone;
                    normalHeader.Visibility = ViewStates.Visible;
                });
            });

            normalHeader.Visibility = ViewStates.Visible;

            normalHeader.Animate()
                .Alpha(1)
                .SetDuration(visibilityChangeDelay)
                .Start();

            searchHeader.Animate()
                .Alpha(0)
                .SetDuration(visibilityChangeDelay)
                .Start();

            // The text is cleared while search is still subscribed, so the view model's
            // SearchString is reset to an empty string before the handler is removed.
            searchEditText.Text = "";
            searchEditText.TextChanged -= search;

            InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            // Hides the keyboard for the window of whichever view has focus, then clears that
            // focus.
            imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
            CurrentFocus.ClearFocus();
        }

        /// <summary>
        /// Fades the filter overlay in over 200 ms. After 220 ms it sets Visible and alpha 1
        /// directly, so the final state holds even if the animation did not run to its end.
        /// </summary>
        void showFilterView()
        {
            var visibilityChangeDelay = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(visibilityChangeDelay * 1.1f));

                RunOnUiThread(() =>
                {
                    filterRelativeLayout.Visibility = ViewStates.Visible;
                    filterRelativeLayout.Alpha = 1;
                });
            });

            filterRelativeLayout.Visibility = ViewStates.Visible;
            filterRelativeLayout.Animate().Alpha(1)
                .SetDuration(visibilityChangeDelay)
                .Start();
        }

        /// <summary>
        /// Fades the overlay out and sets it to Gone after 220 ms. The view model's current
        /// orderFilters are applied when the overlay closes, not while filters are being changed.
        /// </summary>
        void hideFilterView()
        {
            var visibilityChangeDelay = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(visibilityChangeDelay * 1.1f));

                RunOnUiThread(() =>
                {
                    filterRelativeLayout.Visibility = ViewStates.Gone;
                    filterRelativeLayout.Alpha = 0;
                });
            });

            filterRelativeLayout.Animate().Alpha(0)
                .SetDuration(visibilityChangeDelay)
                .Start();

            ViewModel.orderListModelInspector.Filter(ViewModel.orderFilters);
        }

        /// <summary>
        /// Runs on every text change, pushing the whole current text to SearchString. The clear
        /// button is visible only while there is text.
        /// </summary>
        void search(object sender, TextChangedEventArgs e)
        {
            var text = e.Text.ToString();

            ViewModel.SearchString = text;
            clearButton.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The remove-then-add keeps a single text subscription. EditorAction is added here and
        /// removed in OnPause. The store-name tap is wired only if the label already has text when
        /// the activity resumes.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            searchEditText.TextChanged -= search;
            searchEditText.TextChanged += search;
            searchEditText.EditorAction += this.CloseKeyboardOnDonePressed;

            if(!String.IsNullOrEmpty(this.storeNameTextView.Text))
            {
                var storeNameRelativeLayout = this.FindViewById<RelativeLayout>(Resource.Id.storeNameRelativeLayout);
                storeNameRelativeLayout.SetOnClickListener(new ButtonOnClickListener(() => this.ViewModel.GoStoreSelection()));
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            searchEditText.TextChanged -= search;
            searchEditText.EditorAction -= this.CloseKeyboardOnDonePressed;
        }

        /// <summary>
        /// Calls SignIn when AdminCycleManager reports multiple stores and SignOut otherwise;
        /// either way the activity then finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (AdminCycleManager.HasMultipleStores())
            {
                AdminCycleManager.SignIn();
            }
            else
            {
                AdminCycleManager.SignOut();
            }
            this.Finish();
        }
    }

    /// <summary>
    /// Calls the base handler, then invokes the callback given to the constructor. A null callback
    /// is skipped.
    /// </summary>
    public class SmartWebViewClient : WebViewClient
    {
        private Action loadingFinished;

        public SmartWebViewClient(Action loadingFinished)
        {
            this.loadingFinished = loadingFinished;
        }

        public override void OnPageFinished(WebView view, String url)
        {
            base.OnPageFinished(view, url);
            loadingFinished?.Invoke();
        }
    }

    /// <summary>
    /// Fragment that creates and starts its own AdminOrderStatusViewModel in OnCreate, separate
    /// from the host activity's view model. It shows a vertical RecyclerView backed by
    /// AdminOrderAdapter.
    /// </summary>
    public class AdminOrderStatusView : Fragment
    {
        public IMvxViewModel ViewModel;
        public RecyclerView recycler;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = new AdminOrderStatusViewModel();
            ViewModel.Start();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without attaching to the container; the fragment manager adds the returned
            // view itself.
            var view = inflater.Inflate(Resource.Layout.adminOrderStatusView, container, false);

            var context = container.Context;
            RecyclerView.LayoutManager linearLayoutManager = new LinearLayoutManager(context);
            RecyclerView.Adapter adapter = new AdminOrderAdapter();

            recycler = view.FindViewById<RecyclerView>(Resource.Id.adminOrderRV);
            recycler.SetLayoutManager(linearLayoutManager);
            recycler.SetAdapter(adapter);

            return view;
        }
    }

    [Activity(Label = "AdminOrderPageView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class AdminOrderPageView : AdminMenuableActivity<AdminOrderTabViewModel>
    {
        /// <summary>
        /// The dots menu and its dimming backdrop. Both are toggled together through their
        /// Visibility and alpha.
        /// </summary>
        AdminOrderDetailsDotsMenuAdapter menuAdapter;
        ListView menuList;
        FrameLayout darkView;

        /// <summary>
        /// The status fragment is shown at start. Each tab button then loads a newly created
        /// fragment into the same container.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.adminOrderPageView);
            setNavBar();
            setMenu();

            LoadFragment(new AdminOrderStatusView());

            Button statusButton = FindViewById<Button>(Resource.Id.statusButton);
            statusButton.SetOnClickListener(new ButtonOnClickListener(StatusButtonTapped));

            Button interventionButton = FindViewById<Button>(Resource.Id.interventionButton);
            interventionButton.SetOnClickListener(new ButtonOnClickListener(interventionButtonTapped));

            Button productsButton = FindViewById<Button>(Resource.Id.productsButton);
            productsButton.SetOnClickListener(new ButtonOnClickListener(productsButtonTapped));

            darkView = FindViewById<FrameLayout>(Resource.Id.adminOrderDarkView);
            darkView.SetOnClickListener(new ButtonOnClickListener(darkViewOnClick));
        }

        void darkViewOnClick()
        {
            hideMenu();
        }

        /// <summary>
        /// The adapter serves both as the list's data source and as its item-click listener.
        /// RowClicked is subscribed separately in OnResume.
        /// </summary>
        void setMenu()
        {
            menuList = FindViewById<ListView>(Resource.Id.dotsMenuListView);
            menuAdapter = new AdminOrderDetailsDotsMenuAdapter(ViewModel.menuComponnents, this);
            menuList.OnItemClickListener = menuAdapter;
            menuList.Adapter = menuAdapter;
            RelativeLayout menu = FindViewById<RelativeLayout>(Resource.Id.menuLayout);
            menu.SetOnClickListener(new ButtonOnClickListener(menuHandlerAction));
        }

        /// <summary>
        /// Decides by whether the list is Gone. During the 250 ms fade-out after hideMenu, the list
        /// is still Visible, so a tap in that window calls hideMenu again instead of opening the
        /// menu.
        /// </summary>
        void menuHandlerAction() {
            if (menuList.Visibility == ViewStates.Gone)
            {
                showMenu();
            }
            else
            {
                hideMenu();
            }
        }

        /// <summary>
        /// Views are made visible before their alpha fades up over 250 ms, otherwise the fade would
        /// not be seen.
        /// </summary>
        void showMenu() {
            darkView.Visibility = ViewStates.Visible;
            menuList.Visibility = ViewStates.Visible;
            menuList.Animate().Alpha(1).SetDuration(250).Start();
            darkView.Animate().Alpha(1).SetDuration(250).Start();
        }

        /// <summary>
        /// Fades both views out over 250 ms, then sets them to Gone on the UI thread so they stop
        /// catching taps.
        /// </summary>
        void hideMenu()
        {          
            menuList.Animate().Alpha(0).SetDuration(250).Start();
            darkView.Animate().Alpha(0).SetDuration(250).Start();
            System.Threading.Tasks.Task.Run(() => {
                System.Threading.Thread.Sleep(250);
                RunOnUiThread(() =>
                {
                    menuList.Visibility = ViewStates.Gone;
                    darkView.Visibility = ViewStates.Gone;
                });
            });

        }

        void StatusButtonTapped() {
            LoadFragment(new AdminOrderStatusView());

        }

        void interventionButtonTapped()
        {
            LoadFragment(new AdminOrderStatusView());

        }

        void productsButtonTapped()
        {
            LoadFragment(new AdminOrderDetailsView());
        }

        /// <summary>
        /// Replace swaps out whatever fragment is in the container. No back-stack entry is added,
        /// so the back button does not step back through tabs.
        /// </summary>
        void LoadFragment(Fragment fragment)
        {
            var transaction = this.FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fragmentLayout, fragment);
            transaction.Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Subscribed on resume and removed on pause, so menu taps are handled only while the
            // activity is in the foreground.
            menuAdapter.RowClicked += MenuAdapterRowClicked;

        }
        protected override void OnPause()
        {
            base.OnPause();
            menuAdapter.RowClicked -= MenuAdapterRowClicked;
        }

        /// <summary>
        /// Passes the chosen entry to the view model, then closes the menu.
        /// </summary>
        private void MenuAdapterRowClicked(object sender, DotsMenuComponnent component)
        {
            ViewModel.MenuComponnentClicked(component);
            hideMenu();
        }

        /// <summary>
        /// Opens the order-list view model through the view dispatcher instead of calling the base
        /// method, so this activity is not finished here.
        /// </summary>
        public override void OnBackPressed()
        {
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(MvxViewModelRequest<AdminOrderListViewModel>.GetDefaultRequest());
        }

    }

    /// <summary>
    /// Fragment that creates and starts its own AdminOrderStatusViewModel and inflates the details
    /// layout, without binding any views to that view model.
    /// </summary>
    public class AdminOrderDetailsView : Fragment
    {
        public IMvxViewModel ViewModel;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = new AdminOrderStatusViewModel();
            ViewModel.Start();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.adminOrderDetailsView, container, false);
            return view;
        }
    }

}
