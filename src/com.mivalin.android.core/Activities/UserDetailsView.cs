/*
 * Collects card details for the active order and pays for it through the PayMe SDK in two steps.
 * The card type, card number, expiry, CVV and capture-buyer choice are held in fields.
 * payTransaction packs them into a MobilePaymentArgs kept on the activity and hands that to the
 * view model. GenerateSale asks PayMe for a sale, and OnSuccess with a GenerateSaleResponse calls
 * PayTransaction with the returned sale id and the stored args. A PaySaleResponse opens the OK
 * status screen, and a failure opens the error screen. Meanwhile a repeating animation nudges the
 * swipe pay button until it is touched or the activity pauses.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using Com.Paymeservice.Android;
using Com.Paymeservice.Android.Error;
using Com.Paymeservice.Android.Model;
using com.mivalin.android.core.Views;
using Java.Lang;
using Shared;
using Exception = System.Exception;

namespace com.mivalin.android.core
{
    [Activity(Label = "UserDetailsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UserDetailsView : MenuableActivity<UserDetailsViewModel>, PayMe.ITransactionListener
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.user_details_root_view);
            setNavBar();
            overrideFonts(false);
            var localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            var boldFace = Typeface.CreateFromAsset(Assets, localizationUtil.GetBoldFontName());

            Drawable errorDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.Alert_icon);
            // Bounds are set to the drawable's own size because Android draws an error icon only
            // once it has bounds; the drawable is then handed to the expiry watcher.
            errorDrawable.SetBounds(0, 0, errorDrawable.IntrinsicWidth, errorDrawable.IntrinsicHeight);
            Button VisaButton = FindViewById<Button>(Resource.Id.visaButton);
            Button MasterCardButton = FindViewById<Button>(Resource.Id.mcButton);
            Button CbButton = FindViewById<Button>(Resource.Id.cbButton);
            cardNo = FindViewById<EditText>(Resource.Id.cardNoEditText);
            // The watcher reformats the number as it is typed; validateInput checks the formatted
            // text against CARD_NO_LENGTH, and payTransaction removes every '-' before sending.
            cardNo.AddTextChangedListener(new FourDigitCardFormatWatcher(cardNo));
            cardCvv = FindViewById<EditText>(Resource.Id.cardCvvEditText);
            CurrencyTextView amountTv = FindViewById<CurrencyTextView>(Resource.Id.amountText);
            // The amount shown is the active order's total, the same value payTransaction converts
            // into the minor-unit sale price.
            amountTv.money = AppManager.instance.activeOrder.totalPrice;
            // The three card buttons behave as a single-choice group: each click records its card
            // name in selectedCard and gives only the clicked button the selected background.
            VisaButton.SetOnClickListener(new ButtonOnClickListener(delegate
            {
                selectedCard = "Visa";
                VisaButton.SetBackgroundResource(Resource.Drawable.card_selected_button);
                MasterCardButton.SetBackgroundResource(Resource.Drawable.card_select_button);
                CbButton.SetBackgroundResource(Resource.Drawable.card_select_button);
            }));
            MasterCardButton.SetOnClickListener(new ButtonOnClickListener(delegate
            {
                selectedCard = "MasterCard";
                VisaButton.SetBackgroundResource(Resource.Drawable.card_select_button);
                MasterCardButton.SetBackgroundResource(Resource.Drawable.card_selected_button);
                CbButton.SetBackgroundResource(Resource.Drawable.card_select_button);
            }));
            CbButton.SetOnClickListener(new ButtonOnClickListener(delegate
            {
                selectedCard = "CB";
                VisaButton.SetBackgroundResource(Resource.Drawable.card_select_button);
                MasterCardButton.SetBackgroundResource(Resource.Drawable.card_select_button);
                CbButton.SetBackgroundResource(Resource.Drawable.card_selected_button);
            }));
            expiry = (EditText)this.FindViewById(Resource.Id.cardExpEditText);
            expiry.AddTextChangedListener(new DateTextWatcher(expiry, errorDrawable));
            ImageView checkBox = FindViewById<ImageView>(Resource.Id.checkBox);
            // captureBuyer starts true; each tap flips it and shows the matching checked or
            // unchecked image.
            checkBox.SetOnClickListener(new ButtonOnClickListener(delegate
            {
                if (captureBuyer)
                {
                    captureBuyer = false;
                    checkBox.SetImageResource(Resource.Drawable.@unchecked);
                }
                else
                {
                    captureBuyer = true;
                    checkBox.SetImageResource(Resource.Drawable.@checked);
                }
            }));
            // Starts the repeating hint animation on the pay button; it stops restarting once
            // OnPause sets finished.
            animatePayButton();
            HandleMenu(ViewModel.checkoutComponnets);
        }

        /// <summary>
        /// Hints at the swipe gesture from a worker task. It waits 2700 ms (3000 - 300), then moves
        /// the button 72 px right over 300 ms. After waiting 390 ms (300 × 1.3) it measures how far
        /// the button moved from starterX and moves it back by that distance. It then waits 450 ms
        /// and restarts itself on the UI thread unless finished is set. Each move is skipped once
        /// the button reports DidTouch.
        /// </summary>
        async void animatePayButton()
        {
            SwipeButton payButton = FindViewById<SwipeButton>(Resource.Id.submitBtn);
            float starterX = (payButton.GetX());
            int delayDuration = 3000;
            int animationDuration = 300;
            int moveByPixels = 72;
            await System.Threading.Tasks.Task.Run(() =>
            {
                Thread.Sleep(delayDuration - animationDuration);
                RunOnUiThread(()=> {
                    if (!payButton.DidTouch)
                    {
                        payButton.Animate().SetDuration(animationDuration).TranslationXBy(moveByPixels);
                    }
                });
                Thread.Sleep((int)(animationDuration * 1.3));
                float x = payButton.GetX();
                // Moving back by the measured offset, not by a fixed 72, returns the button to its
                // start even when the forward move was skipped or had not completed.
                var xMoved = x - starterX;
                RunOnUiThread(() => {
                    if (!payButton.DidTouch)
                    {
                        payButton.Animate().SetDuration(animationDuration).TranslationXBy(xMoved * -1);
                    }
                });
                Thread.Sleep((int)(animationDuration*1.5));
                // OnPause sets finished true, which ends the chain of restarts. OnResume only
                // clears the flag and does not start a new chain itself.
                if (!finished)
                {
                    RunOnUiThread(animatePayButton);
                }
            });
        }

        /// <summary>
        /// Checks the form in a fixed order and stops at the first problem, focusing that field and
        /// setting its error text; a missing card type shows a centred toast instead. It returns
        /// true only when every check passes. payTransaction does not call it, yet payTransaction's
        /// expiry substrings depend on the length check here.
        /// </summary>
        public bool validateInput()
        {
            if (selectedCard == null)
            {
                cretaeToast(LanguageUtils.LocalizedString("Title_50001"));
                return false;
            }
            if (string.IsNullOrEmpty(cardNo.Text))
            {
                cardNo.RequestFocus();
                cardNo.Error = LanguageUtils.LocalizedString("Title_50002");
                return false;
            }
            // The card number is compared in its formatted form, dashes included; 16 digits plus
            // three '-' separators make exactly 19 characters.
            if (cardNo.Text.Length != CARD_NO_LENGTH)
            {
                cardNo.RequestFocus();
                cardNo.Error = LanguageUtils.LocalizedString("Title_50003");
                return false;
            }
            // An error already present on the expiry field blocks submission; the field is
            // refocused and the same message is assigned again so it shows.
            if (!string.IsNullOrEmpty(expiry.Error))
            {
                expiry.RequestFocus();
                expiry.Error = expiry.Error;
                return false;
            }
            // At least five characters are required because payTransaction reads the month from
            // indexes 0-1 and the year from indexes 3-4.
            if (string.IsNullOrEmpty(expiry.Text) || expiry.Text.Length < 5)
            {
                expiry.RequestFocus();
                expiry.Error = LanguageUtils.LocalizedString("Title_50004");
                return false;
            }
            
            if (string.IsNullOrEmpty(cardCvv.Text))
            {
                cardCvv.RequestFocus();
                cardCvv.Error = LanguageUtils.LocalizedString("Title_50005");
                return false;
            }
            if (cardCvv.Text.Length != CVV_LENGTH)
            {
                cardCvv.RequestFocus();
                cardCvv.Error = LanguageUtils.LocalizedString("Title_50006");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The new toast replaces whatever validationToast held, without cancelling the earlier
        /// one.
        /// </summary>
        void cretaeToast(string msg)
        {
            validationToast = Toast.MakeText(this, msg, ToastLength.Short);
            validationToast.SetGravity(GravityFlags.Center, 0, 0);
            validationToast.Show();
        }

        /// <summary>
        /// Builds the payment arguments from the form fields and passes them to the view model. The
        /// args are also kept in mobilePaymentArgs because OnSuccess needs them for the second
        /// PayMe step.
        /// </summary>
        public void payTransaction()
        {
            // When the view model reports a successful subscriber registration, captureBuyer is
            // forced off whatever the checkbox shows. bool.Parse accepts only true/false text in
            // any case and throws on any other non-empty value.
            if (!string.IsNullOrEmpty(ViewModel.RegisterSubscriberSuccess) && bool.Parse(ViewModel.RegisterSubscriberSuccess))
            {
                captureBuyer = false;
            }
            // Price in minor units, for example a total of 12.34 becomes 1234; Convert.ToInt64
            // rounds to the nearest integer instead of truncating.
            long SalePriceInAgurot = System.Convert.ToInt64(AppManager.instance.activeOrder.totalPrice * 100);
            IDictionary<string, string> additionData = new Dictionary<string,string>();
            additionData.Add("REFABONNE" , AppManager.instance.appUser.uuid);
            // Turns MM/YY text into MMYY by skipping the separator character at index 2.
            string cardExpDate = expiry.Text.Substring(0, 2) + expiry.Text.Substring(3, 2);
            string cleanCardNo = cardNo.Text.Replace("-", "");
            mobilePaymentArgs = new MobilePaymentArgs(cleanCardNo, cardCvv.Text, cardExpDate, SalePriceInAgurot.ToString(), captureBuyer, Resources.GetString(Resource.String.mPaymentCurrency), AppManager.instance.activeOrder.id.ToString() ,additionData);
            ViewModel.payTransaction(mobilePaymentArgs);
        }
        
        /// <summary>
        /// First PayMe step: requests a sale for the amount and currency in args, with one
        /// installment and the capture-buyer choice. Values are wrapped in Java boxed types for the
        /// SDK request. PayMe answers through OnSuccess or OnFailed on this activity.
        /// </summary>
        public void GenerateSale(MobilePaymentArgs args)
        {
            var request = new GenerateSaleRequest();
            request.SalePrice = new Java.Lang.Long(args.SalePrice);
            request.SaleCurrency = args.Currency;
            request.SaleInstallments = new Integer(1);
            request.SaleProductName = "Mivalin";
            request.CaptureBuyer = new Boolean(args.CaptureBuyer);
            request.SaleTransactionId = "12345";
            PayMe.GenerateSale(request, this);
        }

        /// <summary>
        /// Second PayMe step, called from OnSuccess once the sale id is known. It sends the card
        /// number, CVV and MMYY expiry for that sale, plus optional extra fields.
        /// </summary>
        public void PayTransaction(MobilePaymentArgs args, string paymeSaleId, Dictionary<string, string> additionalFields = null)
        {
            var request = new PaySaleRequest();
            request.PaymeSaleId = paymeSaleId;
            request.CreditCardNumber = args.CreditCardNo;
            request.CreditCardCVV = args.CreditCardCvv;
            request.CreditCardExp = args.CreditCardExp;
            SetPaySaleAdditionalFields(request, additionalFields);
            PayMe.PaySale(request, this);
        }

        /// <summary>
        /// Only the BuyerId entry is copied, as BuyerSocialID: a missing key gives null, and a null
        /// dictionary leaves the request unchanged.
        /// </summary>
        private void SetPaySaleAdditionalFields(PaySaleRequest request, Dictionary<string, string> additionalFields = null)
        {
            if (additionalFields != null)
            {
                request.BuyerSocialID = additionalFields.GetValueOrDefault("BuyerId");
            }
        }

        public void OnFailed(Java.Lang.Exception p0, PayMeError p1)
        {
            NavigateErrorView(p1);
        }

        /// <summary>
        /// Routes PayMe results by type. A GenerateSaleResponse continues to the pay step, using
        /// extra fields read from the fieldsLayout container; a PaySaleResponse opens the OK
        /// screen; any other object is ignored. The resolved ILocalizationUtil must be the concrete
        /// LocalizationUtil, or the cast throws.
        /// </summary>
        public void OnSuccess(Object p0)
        {
            if (p0 is GenerateSaleResponse)
            {
                GenerateSaleResponse generateSaleResponse = (GenerateSaleResponse)p0;
                LocalizationUtil localizationUtil = (LocalizationUtil)Mvx.Resolve<ILocalizationUtil>();
                Dictionary<string, string> mobilePaymentData = localizationUtil.GetMobilePaymentAdditionalData(FindViewById<LinearLayout>(Resource.Id.fieldsLayout));
                PayTransaction(mobilePaymentArgs,generateSaleResponse.PaymeSaleId, mobilePaymentData);
            }
            else if (p0 is PaySaleResponse)
            {
                NavigateOKView();
            }
        }

        /// <summary>
        /// Passes PayMe's status error details to the error screen as the errorText parameter; this
        /// activity is not finished here.
        /// </summary>
        private void NavigateErrorView(PayMeError error)
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            string errorText = error.StatusErrorDetails;
            var request = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
            request.ParameterValues = new Dictionary<string, string>();
            request.ParameterValues.Add("errorText", errorText);
            dispatcher.ShowViewModel(request);
        }

        /// <summary>
        /// Opens the OK status screen with an empty parameter set.
        /// </summary>
        private void NavigateOKView()
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            var request = MvxViewModelRequest<OkStatusViewModel>.GetDefaultRequest();
            request.ParameterValues = new Dictionary<string, string>();
            dispatcher.ShowViewModel(request);
        }

        /// <summary>
        /// Back goes to the payment options screen only when the store has more than one payment
        /// option; with null, zero or one option it goes to checkout. The activity finishes in both
        /// cases.
        /// </summary>
        public override void OnBackPressed()
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            if(AppManager.instance.activeOrder.store.PaymentOptions != null && AppManager.instance.activeOrder.store.PaymentOptions.Count > 1)
            {
                dispatcher.ShowViewModel(MvxViewModelRequest<PaymentOptionsViewModel>.GetDefaultRequest());
            }
            else
            {
                dispatcher.ShowViewModel(MvxViewModelRequest<GoToCheckoutViewModel>.GetDefaultRequest());
            }
            Finish();
        }

        /// <summary>
        /// Pausing sets finished, so the button animation loop stops at its next check.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            finished = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            finished = false;
        }

        private MobilePaymentArgs mobilePaymentArgs;
        private Toast validationToast;
        EditText cardNo;
        EditText cardCvv;
        EditText expiry;
        string selectedCard = "CB";
        bool captureBuyer = true;
        private bool finished = false;
        static int CARD_NO_LENGTH = 19;
        static int CVV_LENGTH = 3;
        public ImageView slidingButton;
        public float initialX;
    }
}
