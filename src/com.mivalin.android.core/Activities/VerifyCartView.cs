/*
 * Shows the cart-verification screen while the view model checks the basket. The localized
 * useAnimations flag chooses between an HTML animation in a WebView and a dotted text animation.
 * The view model drives the screen through ShowBasketCalculationErrorPopup: when it becomes true,
 * the activity lists the active order's item errors in a dialog, and dismissing that dialog calls
 * the view model's moveForeward. Back passes each of the view model's cancellation sources to its
 * cancelToken, then returns to the main view.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Shared;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using Newtonsoft.Json;
using Android.Graphics.Drawables;
using Cirrious.CrossCore.Exceptions;
using Android.Text;
namespace com.mivalin.android.core
{
    [Activity(Label = "VerifyCartView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyCartView : BaseView<VerifyCartViewModel>
    {
        /// <summary>
        /// Target of a binding from the view model's flag. Setting it to true shows the popup and
        /// resets the view-model flag to false, so a later true fires again; a false value is
        /// ignored.
        /// </summary>
        public bool ShowBasketCalculationErrorPopup
        {
            get
            {
                return ViewModel.ShowBasketCalculationErrorPopup;
            }
            set
            {
                if (value == true)
                {
                    showErrorListPopup();
                    ViewModel.ShowBasketCalculationErrorPopup = false;
                }
            }
        }
      
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.verifycart_view);
            setNavBar();
            this.CreateBinding().For(bc => bc.ShowBasketCalculationErrorPopup).To<VerifyCartViewModel>(vm => vm.ShowBasketCalculationErrorPopup).Apply();
            // bool.Parse on the localized text accepts only true or false in any case; any other
            // value throws.
            bool useAnimations = bool.Parse(LanguageUtils.LocalizedString("useAnimations"));

            if (useAnimations)
            {
                // These settings fit the asset page to the view width and disable zoom and
                // scrolling, so the page plays as a fixed animation.
                var wv = FindViewById<WebView>(Resource.Id.verifyImageView);
                wv.Settings.LoadWithOverviewMode = true;
                wv.Settings.UseWideViewPort = true;
                wv.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
                wv.Settings.BuiltInZoomControls = false;
                wv.SetScrollContainer(false);
                wv.HorizontalScrollBarEnabled = false;
                wv.VerticalScrollBarEnabled = false;
                wv.LoadUrl("file:///android_asset/verify_cart.html");
            }
            else
            {
                // Without animations the WebView's container is hidden and the dotted text
                // animation runs instead.
                FindViewById<RelativeLayout>(Resource.Id.RelativeVerifyingCartLayout).Visibility = ViewStates.Gone;
                animateText();
            }
            overrideFonts(false);
        }
        /// <summary>
        /// Hides the back area, the total, the title and the back separator on this screen; only
        /// the menu separator's visibility comes from the ITopNavBarView service.
        /// </summary>
        private void setNavBar()
        {
            RelativeLayout backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            backLayout.Visibility = ViewStates.Gone;

            CurrencyTextView totalVatIncludedTv = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            totalVatIncludedTv.Visibility = ViewStates.Gone;
            TextView receiptTv = FindViewById<TextView>(Resource.Id.titleTextView);
            receiptTv.Visibility = ViewStates.Gone;
            ITopNavBarView topNavBarView = Mvx.Resolve<ITopNavBarView>();
            var menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            var backSeparator = FindViewById<View>(Resource.Id.separatorBack);
            menuSeparator.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            backSeparator.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Every 333 ms until ViewModel.Finished, adds a dot to the status text; once the text
        /// contains three dots it is reset to the localized systemverify string. The text therefore
        /// cycles base, base., base.., base..., then base again. The flag is polled from a worker
        /// thread, and the text is changed only through RunOnUiThread.
        /// </summary>
        private async void animateText()
        {
            TextView systemVerifyTv = (TextView)FindViewById(Resource.Id.systemVerifyTextView);
            await Task.Run(()=> {
                while (!ViewModel.Finished)
                {
                    RunOnUiThread(() => {
                        if (systemVerifyTv.Text.Contains("..."))
                        {
                            systemVerifyTv.Text = LanguageUtils.LocalizedString("systemverify");
                        }
                        else
                        {
                            systemVerifyTv.Text = systemVerifyTv.Text + ".";
                        }
                        
                    });
                    Thread.Sleep(333);
                }
            });
            
        }
        /// <summary>
        /// Copies the order's item errors and clears the original list before showing them, so a
        /// second trigger finds the list empty and returns without a dialog. With no errors nothing
        /// is shown, and moveForeward is not called from here.
        /// </summary>
        public void showErrorListPopup()
        {
            SmartOrder order = AppManager.instance.activeOrder;
            List<ItemErrorDto> itemErrors = order.itemErrors;
            if (itemErrors == null || itemErrors.Count == 0)
            {
                return;
            }
            List<ItemErrorDto> errorList = new List<ItemErrorDto>(itemErrors);
            itemErrors.Clear();
            var dialog = VersionCheck.CreateDialog(this);
            LayoutInflater inflater = LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.errorItemList, null);
            TextView title = view.FindViewById<TextView>(Resource.Id.titleTextView);
            Button okBtn = view.FindViewById<Button>(Resource.Id.okButton);
            okBtn.SetOnClickListener(new ButtonOnClickListener(() => {
                dialog.Dismiss();
            }));

            ItemErrorListAdapter adapter = new ItemErrorListAdapter(this, errorList);
            ListView errorListView = view.FindViewById<ListView>(Resource.Id.errorOfflineListView);
            errorListView.Adapter = adapter;
            // The flow continues only when the dialog is dismissed, whether by the OK button or
            // any other way.
            DialogOnDismissListener dismissListener = new DialogOnDismissListener(()=> {
                errorList.Clear();
                itemErrors.Clear();
                ViewModel.moveForeward();
            });
            dialog.SetOnDismissListener(dismissListener);
            dialog.SetView(view);
            // The inflated view is forced left-to-right and the window background is made
            // transparent, so only the layout's own background shows.
            view.LayoutDirection = Android.Views.LayoutDirection.Ltr;
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

            dialog.Show();
        }
        public override void OnBackPressed()
        {
            // Each cancellation source in the view model is passed to its cancelToken before
            // leaving for the main view.
            ViewModel.cancelSrcs.ForEach(ViewModel.cancelToken);
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());
            Finish();
        }

    }
}
