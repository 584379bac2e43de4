/*
 * Drives the payment screen for the active order. Once the view model is set, it binds the total
 * price and may load an animated placeholder page. It then either shows the payment QR code at
 * once or waits for the view model's bag list. FinishedWithBagsListener receives bound view-model
 * changes and calls back into this activity to slide in the bag chooser, refresh rows and return
 * to checkout when bags are done. Add and delete taps publish messenger messages, and the row
 * refresh that follows animates the price change toward the total. Leaving the screen interrupts a
 * delayed rating prompt and unsubscribes the view model from its messenger.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

using Android.Views.InputMethods;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Java.Util;
using Shared;
using ZXing.Mobile;
using Android.Animation;
using System.Threading;
using Android.Support.V4.Content;
using Android.Webkit;

namespace com.mivalin.android.core
{
    [Activity(Label = "PosPaymentView", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class PosPaymentView : MenuableActivity<PosPaymentViewModel>
    {
        /// <summary>
        /// WebView that shows a local HTML page as a placeholder until handleCheckoutView hides it
        /// and shows the QR code image.
        /// </summary>
        private WebView loadingQrIv;
        /// <summary>
        /// Holds whichever popup was created last; setLastViewUsed dismisses it, so at that moment
        /// it must be the bag quantity popup.
        /// </summary>
        private PopupWindow popUp;
        private RelativeLayout checkoutLayout;
        private RelativeLayout bagsLayout;
        /// <summary>
        /// Display width in pixels, filled in handleBagsView and used as the distance the bags
        /// layout slides in and out.
        /// </summary>
        private int screenWidthInPixel;
        private ISharedPreferences prefs;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first back press is always treated as a single
        /// press.
        /// </summary>
        private DateTime lastPressTime;
        private const long doublePressInterval_ms = 1500;
        /// <summary>
        /// Background thread that waits before showing the rating popup; OnPause, OnStop and
        /// OnDestroy each interrupt it.
        /// </summary>
        private Thread ratingThread;
        /// <summary>
        /// Resolved only in handleBagsView, so AddItem and DeleteItem work only after the bag
        /// chooser has been set up.
        /// </summary>
        private IMvxMessenger messenger;
        private BagsListAdapter bagsAdapter;
        private FinishedWithBagsListener finishedListener;
        /// <summary>
        /// View that the price animation starts from; set by AddItem, DeleteItem or a choice in the
        /// quantity popup.
        /// </summary>
        private View lastViewUsed;
        private RelativeLayout goBackView;
        /// <summary>
        /// Parsed from the localized "useAnimations" string; Boolean.Parse throws unless the text
        /// is "true" or "false" in any case.
        /// </summary>
        private bool needAnimations;



        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.posPayment_root_view);
            setNavBar();
            this.CreateBinding(FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView)).For(rc => rc.Text).To<PosPaymentViewModel>(vm => vm.Price).Apply();

            overrideFonts(false);

            loadingQrIv = FindViewById<WebView>(Resource.Id.loadingQrIv);

            needAnimations = Boolean.Parse(LanguageUtils.LocalizedString("useAnimations"));
            // The placeholder page is loaded only when animations are on; otherwise the WebView
            // stays blank until handleCheckoutView hides it.
            if (needAnimations) {
                loadingQrIv.Settings.LoadWithOverviewMode = true;
                loadingQrIv.Settings.UseWideViewPort = true;
                loadingQrIv.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                loadingQrIv.Settings.BuiltInZoomControls = false;
                loadingQrIv.SetScrollContainer(false);
                loadingQrIv.HorizontalScrollBarEnabled = false;
                loadingQrIv.VerticalScrollBarEnabled = false;
                loadingQrIv.LoadUrl("file:///android_asset/verify_cart.html");
            }

            HandleMenu(ViewModel.checkoutComponnets);

            prefs = GetSharedPreferences("MOBILE_PAYMENT", FileCreationMode.Private);

            checkoutLayout = FindViewById<RelativeLayout>(Resource.Id.CheckoutRelativeLayout);
            bagsLayout = FindViewById<RelativeLayout>(Resource.Id.BagsLinearLayout);

            finishedListener = new FinishedWithBagsListener(this);
            // Each change of Bags or FinishedWithBags in the view model runs the matching listener
            // setter, which calls back into this activity.
            this.CreateBinding(finishedListener).For(listener => listener.didGetBags).To<PosPaymentViewModel>(vm => vm.Bags).Apply();
            this.CreateBinding(finishedListener).For(listener => listener.didFinish).To<PosPaymentViewModel>(vm => vm.FinishedWithBags).Apply();

            // Starts with checkout fully opaque and bags transparent, so animateBagsView can fade
            // the bags in.
            if (bagsLayout != null) {
                checkoutLayout.Alpha = 1;
                bagsLayout.Alpha = 0;
            }

            // A pending or paid order shows the QR code straight away; other statuses wait for the
            // bag flow triggered through didGetBags.
            if (AppManager.instance.activeOrder.status == OrderStatus.Pending || AppManager.instance.activeOrder.status == OrderStatus.Paid) {
                handleCheckoutView();
            }

            var showString = LanguageUtils.LocalizedString("showCode");
            // For example, OrderId "1234" replaces every "{orderId}" in the localized template;
            // text without the placeholder is shown unchanged.
            var replacedString = showString.Replace("{orderId}", ViewModel.OrderId);
            TextView orderIdLabel = FindViewById<TextView>(Resource.Id.orderIdTv);
            orderIdLabel.Text = replacedString;

            setApproveImageColor();
        }

        private void setApproveImageColor() {
            var interventionImage = FindViewById<ImageView>(Resource.Id.imageView1);

            SmartOrder order = AppManager.instance.activeOrder;
            // A null result list counts as having no interventions, so the image gets the tint.
            if (order.interventionResults != null)
            {

                // A single unapproved result is enough to swap in the intervention drawable and
                // skip the tint.
                if (order.interventionResults.Any(ir => !ir.approved))
                {
                    interventionImage.SetImageResource(Resource.Drawable.intervention);
                    return;
                }
            }

            int colorState = ContextCompat.GetColor(this, Resource.Color.topnav);

            Color interventionColor = new Color(colorState);

            // SrcAtop paints the colour only over the image's opaque pixels, so the icon keeps its
            // shape.
            interventionImage.SetColorFilter(interventionColor, PorterDuff.Mode.SrcAtop);
        }

        public void bagsViewBindHandler()
        {
            handleBagsView();
        }

        private void handleBagsView()
        {
            // The bag chooser shows only when there is at least one bag and DidChooseBagsKey is
            // false; otherwise the bags layout is removed and the QR code is shown.
            if (ViewModel.Bags != null && ViewModel.Bags.Count > 0 && !(bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidChooseBagsKey))
            {
                Display display = WindowManager.DefaultDisplay;
                DisplayMetrics displaymetrics = new DisplayMetrics();
                display.GetMetrics(displaymetrics);

                // For example, on a 1080 px wide display the bags start at TranslationX 1080 and
                // later leave at -1080.
                screenWidthInPixel = displaymetrics.WidthPixels;

                var bagsListView = FindViewById<RecyclerView>(Resource.Id.BagsListView);
                bagsAdapter = new BagsListAdapter(this, ViewModel.Bags);
                bagsAdapter.LimitSpinnerQuantity();
                bagsListView.SetAdapter(bagsAdapter);

                bagsListView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

                // These bindings are made only when bags are shown, so RefreshRow and refreshTable
                // run only in that case.
                this.CreateBinding(finishedListener).For(listener => listener.changeQuantity).To<PosPaymentViewModel>(vm => vm.RefreshTable).Apply();
                this.CreateBinding(finishedListener).For(listener => listener.refreshRow).To<PosPaymentViewModel>(vm => vm.RefreshRow).Apply();

                var bagsDoneBtn = FindViewById<Button>(Resource.Id.BagsDoneButton);
                bagsDoneBtn.SetOnClickListener(new ButtonOnClickListener(bagsDoneButtonPressed));

                messenger = Mvx.Resolve<IMvxMessenger>();
                animateBagsView();
            } else {
                if (bagsLayout != null) {
                    bagsLayout.Visibility = ViewStates.Gone;
                }
                handleCheckoutView();
            }
        }

        private async void animateBagsView()
        {
            if (bagsLayout != null)
            {
                int translation = needAnimations ? screenWidthInPixel : 0;

                bagsLayout.TranslationX = translation;
                bagsLayout.Visibility = ViewStates.Visible;

                // The 500 ms wait runs on a pool thread, and view changes are posted back with
                // RunOnUiThread because Android views may only be changed on the UI thread.
                await Task.Run(() => {
                    Thread.Sleep(500);
                    if (needAnimations) {
                        RunOnUiThread(() =>
                        {
                            // Bags slide in from the right over 900 ms while checkout fades out
                            // faster, over 400 ms.
                            bagsLayout.Animate().SetDuration(900).TranslationX(0).Alpha(1).Start();
                            checkoutLayout.Animate().SetDuration(400).Alpha(0).Start();
                        });
                    } else {
                        RunOnUiThread(() =>
                        {
                            bagsLayout.Alpha = 1;
                            bagsLayout.Visibility= ViewStates.Visible;
                            checkoutLayout.Visibility = ViewStates.Gone;
                        });
                    }
                });
            }
        }

        private void handleCheckoutView()
        {
            IPaymentBarcodeGenerator payBarcodeGenerator = Mvx.Resolve<IPaymentBarcodeGenerator>();
            Bitmap qrCodeBitmap = payBarcodeGenerator.GenerateBarcode();

            ImageView qrCodeIv = FindViewById<ImageView>(Resource.Id.qrCodeIv);
            qrCodeIv.SetImageBitmap(qrCodeBitmap);

            loadingQrIv.Visibility = ViewStates.Invisible;
            qrCodeIv.Visibility = ViewStates.Visible;
        }

        void handleShowRatingPopup()
        {
            // The popup is scheduled only while DidShowRatingScreenKey is false.
            if (!(bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidShowRatingScreenKey))
            {
                ratingThread = new Thread(() =>
                {
                    // Waits 12 s; an Interrupt during the sleep ends the thread without showing
                    // the popup.
                    try { Thread.Sleep(12000); } catch (ThreadInterruptedException) { return; }

                    RunOnUiThread(ShowRatingPopUp);
                });
                ratingThread.Start();
            }
        }

        private void ratingBarChanged(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            RatingBar ratingBar = sender as RatingBar;
            // Walks three parents up from the rating bar to the popup content, so the layout must
            // nest the bar that deep for the rate button lookup to succeed.
            View ratingBarLayout = (ratingBar.Parent) as View;
            View popUpLayout = (ratingBarLayout.Parent) as View;
            View popUpContent = (popUpLayout.Parent) as View;

            Button rateBtn = popUpContent.FindViewById<Button>(Resource.Id.rateBtn);

            // A rating of 0 keeps the button disabled, so a star value must be picked before
            // rating.
            if (ratingBar.Rating > 0)
            {
                rateBtn.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.rateButton)));
                rateBtn.Enabled = true;
            }
            else
            {
                rateBtn.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.rateBtnBackground)));
                rateBtn.Enabled = false;
            }
        }

        void PosPaymentFinished()
        {
            ViewModel.PosPaymentComplete = true;
        }

        public override void OnBackPressed()
        {
            var settings = AppManager.instance.settings;

            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            // A null goBackView and a hidden one both take this branch, because the
            // null-conditional gives null, which is not Visible.
            if (goBackView?.Visibility != ViewStates.Visible)
            {
                // Admins and operators whose order is neither paid nor expired return to the main
                // screen instead of exiting.
                if(settings.IsAdmin || settings.IsOperator) {
                    if (AppManager.instance.activeOrder.status != OrderStatus.Paid && AppManager.instance.activeOrder.status != OrderStatus.Expired) {
                        viewDispatcher.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());
                        Finish();
                        return;
                    }
                }

                //double back press, finish task
                var time = System.DateTime.Now;
                // For example, a second press 900 ms after the first falls within 1500 ms and
                // closes every activity in the task; at 2000 ms it only shows the toast again and
                // restarts the window.
                if ((time - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
                {
                    this.FinishAffinity();
                    return;
                }

                //single press, show toast
                Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
                lastPressTime = time;
            }
            else
            {
                // With goBackView visible, back returns to payment options.
                viewDispatcher.ShowViewModel(MvxViewModelRequest<PaymentOptionsViewModel>.GetDefaultRequest());
                Finish();
            }
        }

        private void createUserDetailsPopUp()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.RelativeVerifyingCartLayout);

            Android.Graphics.Point size = new Android.Graphics.Point();
            // GetRealSize includes the system bar area, so the popup covers the whole physical
            // screen.
            WindowManager.DefaultDisplay.GetRealSize(size);

            popUp = new PopupWindow();
            popUp.ContentView = LayoutInflater.Inflate(Resource.Layout.user_details_view, null);
            popUp.ShowAtLocation(layout, GravityFlags.Center, 0, 0);

            popUp.OutsideTouchable = false;
            popUp.Touchable = true;
            // The size is applied with Update after showing, because the PopupWindow was created
            // without dimensions.
            popUp.Update(size.X, size.Y);
        }

        private void bagsDoneButtonPressed()
        {
            // The bag step ends later, when the view model sets FinishedWithBags and the bound
            // listener calls FinishedChoosingBags.
            ViewModel.SyncOrderToServer();      
        }

        public void FinishedChoosingBags()
        {
            handleCheckoutView();

            // Also requires the localized "hasBags" value to be true; otherwise the layouts are
            // left as they are and DidChooseBagsKey is not recorded.
            if (bagsLayout != null && Boolean.Parse(LanguageUtils.LocalizedString("hasBags"))) {
                if (needAnimations) {
                    checkoutLayout.Animate().SetDuration(600).Alpha(1).Start();
                    // Bags leave toward the left, the side opposite to the one they entered from.
                    bagsLayout.Animate().SetDuration(900).TranslationX(-screenWidthInPixel).Alpha(0).Start();
                } else {
                    checkoutLayout.Visibility = ViewStates.Visible;
                    bagsLayout.Visibility = ViewStates.Gone;
                }

                // Recording the choice stops didGetBags and handleBagsView from showing the bag
                // chooser again.
                AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidChooseBagsKey, true);
            }

            // The rating prompt is scheduled on every call, whether or not the bag layouts
            // changed.
            handleShowRatingPopup();
        }
       
        public void addListToMainView(ArrayAdapter<int> adapter, View v, ScannedItem selectedItem)
        {
            Android.Graphics.Point size = new Android.Graphics.Point();
            WindowManager.DefaultDisplay.GetRealSize(size);

            popUp = new PopupWindow(this);

            popUp.ContentView = LayoutInflater.Inflate(Resource.Layout.custom_spinner_view, null);

            int top;
            // An exact 16:9 ratio, such as 1920 by 1080, gives top = Y / 2.5 = 768; other ratios,
            // such as 2160 by 1080, use Y / 3 = 720.
            if ((double)size.Y / (double)size.X == 1.7777777777777777)
            {
                top = (int)(size.Y / 2.5);
            }
            else
            {
                top = size.Y / 3;
            }

            // X is the centre minus 27 dp and the width is 55 dp, so the popup sits near the
            // horizontal centre. Its height runs from top to 75 dp above the bottom.
            popUp.ShowAtLocation(bagsLayout, GravityFlags.NoGravity, size.X / 2 - convertDpToPixel(27), top);
            popUp.OutsideTouchable = false;
            popUp.Touchable = true;
            popUp.Update(convertDpToPixel(55), size.Y - top - convertDpToPixel(75));

            var listView = popUp.ContentView.FindViewById<ListView>(Resource.Id.spinnerListView);
            listView.Adapter = adapter;
            // Adapter position 0 stands for quantity 1, so quantity 3 scrolls row 2 to 250 px from
            // the top; SpinnerItemClickListener uses the same offset.
            listView.SetSelectionFromTop(selectedItem.quantity - 1, 250);

            // The focusable change made after showing takes effect only on the following Update.
            popUp.Focusable = true;
            popUp.Update();

            listView.OnItemClickListener = new SpinnerItemClickListener(selectedItem, this, v);
        }

        public void DeleteItem(View sender)
        {
            View clickedView = sender;
            Java.Lang.Object tag = clickedView.Tag;
            // The button's tag holds the row index as text, so "2" selects the third bag; AddItem
            // reads it the same way.
            ScannedItem scannedItem = ViewModel.Bags[int.Parse(tag.ToString())];
            // Saved so that RefreshRow can start the price animation from this button.
            lastViewUsed = clickedView;
            messenger.Publish(new DeleteItemMessage(sender, scannedItem));
        }

        public void AddItem(View sender)
        {
            View clickedView = sender;
            Java.Lang.Object tag = clickedView.Tag;
            ScannedItem scannedItem = ViewModel.Bags[int.Parse(tag.ToString())];
            lastViewUsed = clickedView;
            messenger.Publish(new AddItemMessage(sender, scannedItem));
        }

        /// <summary>
        /// Creates a floating copy of the price at the tapped view and moves it to the total while
        /// it fades out; does nothing when animations are off.
        /// </summary>
        public async void animatePrice(View view, String priceTxt)
        {
            if (needAnimations) {
                CurrencyTextView priceTextView = new CurrencyTextView(this);
                priceTextView.Text = priceTxt;

                var positions = new int[2];
                view.GetLocationOnScreen(positions);

                int x = positions[0];
                // Places the copy half the view's height above the view's top edge.
                int y = positions[1] - view.Height / 2;

                priceTextView.SetSymbol(LanguageUtils.LocalizedString("symbol"));
                priceTextView.size = 24;

                priceTextView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                RelativeLayout relativeLayout = FindViewById<RelativeLayout>(Resource.Id.TitleLayout);
                relativeLayout.AddView(priceTextView);
                // Stays invisible until it is positioned on the UI thread below.
                priceTextView.Visibility = ViewStates.Invisible;


                var isLtr = Boolean.Parse(LanguageUtils.LocalizedString("isLtr"));
                await Task.Run(() => {
                    RunOnUiThread(() => {
                        priceTextView.SetX(x);
                        priceTextView.SetY(y);
                        priceTextView.Visibility = ViewStates.Visible;
                    });
                    // Pauses before the second UI step, which reads the new view's Width and
                    // Height to centre it on the total.
                    Thread.Sleep(50);

                    RunOnUiThread(() => {
                        CurrencyTextView totalView = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);

                        var totalPositions = new int[2];
                        totalView.GetLocationInWindow(totalPositions);

                        var dir = isLtr ? 1 : -1;
                        // Target X is the total's centre minus half the price width, negated for
                        // right-to-left. For example, a total at x 300 and 200 wide with a 60-wide
                        // price gives 300 + 100 - 30 = 370.
                        var moveLeftBy = (totalPositions[0] + totalView.Width / 2 - priceTextView.Width / 2) * dir;
                        var moveUpBy = totalPositions[1] - totalView.Height / 2 - priceTextView.Height / 4;

                        priceTextView.Animate().SetDuration(750).TranslationY(moveUpBy).TranslationX(moveLeftBy).Start();
                        priceTextView.Animate().SetDuration(700).Alpha(0).SetStartDelay(100).Start();
                    });
                });
            }
        }

        public void RefreshRow(int row)
        {
            ScannedItem scannedItem = ViewModel.Bags[row];
            bagsAdapter.NotifyDataSetChanged();

            // isPlusTapped true gives no sign and anything else gives "-", so a minus tap on unit
            // price 2.5 animates "-2.5".
            var sign = ViewModel.isPlusTapped == true ? "" : "-";
            animatePrice(lastViewUsed, sign + scannedItem.unitPrice);
        }

        public void refreshTable()
        {
            bagsAdapter.NotifyDataSetChanged();
        }

        public void setLastViewUsed(View view)
        {
            // Called from SpinnerItemClickListener, so it closes the quantity popup before
            // recording the button.
            popUp.Dismiss();
            lastViewUsed = view;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pairs with SubscribeMessenger in OnResume, so the view model gets messages only
            // while the screen is in the foreground.
            ViewModel.UnsubsribeMessenger();
            if (ratingThread != null) {
                ratingThread.Interrupt();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            System.GC.Collect();
            if (ratingThread != null) {
                ratingThread.Interrupt();
            }
        }

        protected override void OnStop()
        {
            if (ratingThread != null) {
                ratingThread.Interrupt();
            }
            base.OnStop();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel.SubscribeMessenger();
        }
    }
}
