/*
 * Default localization hooks plus the navigation that follows sign-in and cart scanning. Most
 * members are virtual defaults: no EULA change, no payment data, OpenSans fonts and no basket
 * calculation. After sign-in, an order without carts leads to cart scanning. Otherwise DidScanCart
 * picks the next step from the order status and the store's payment options.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Views;
using Shared;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Android.Webkit;
using Java.Util;
using Cirrious.MvvmCross;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    public class LocalizationUtil : ILocalizationUtil
    {
		public LocalizationUtil(Context context)
		{
		}

		public virtual void ChangeEulaLanguage()
		{
		}

		public virtual Dictionary<string, string> GetMobilePaymentAdditionalData(Object view)
		{
			return null;
		}

        public virtual void SignInCompleted()
        {
            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            // A null active order and an order with zero carts both go to the scan-cart screen, so
            // DidScanCart is reached from here only with an order that has carts.
            if (AppManager.instance.activeOrder == null || AppManager.instance.activeOrder.carts.Count == 0)
                viewDispatcher.ShowViewModel(MvxViewModelRequest<ScanCartViewModel>.GetDefaultRequest());
            else
            {
                DidScanCart();
            }
        }

		public virtual string GetRegularFontName()
		{
			return "fonts/OpenSans-Regular.ttf";
		}

        public virtual string GetBoldFontName()
        {
			return "fonts/OpenSans-Bold.ttf";
        }

        public virtual bool GetNeedsBasketCalculation()
        {
			return false;
        }

        public virtual void SetNeedBasketCalculation(bool needsBasketCalculation)
        {
        }

        public void DidScanCart()
        {
            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            SmartOrder activeOrder = AppManager.instance.activeOrder;
            // Only pending or validated orders go to payment. A store with exactly one payment
            // option skips the choice screen and handles that option directly; any other count,
            // zero included, shows the options list.
            if (activeOrder.status == OrderStatus.Pending || activeOrder.status == OrderStatus.Validated)
            {
                if (activeOrder.store.PaymentOptions.Count == 1)
                {
                    PaymentOptionsManager.HandlePaymentOption(activeOrder.store.PaymentOptions[0]);
                }
                else
                {
                    viewDispatcher.ShowViewModel(MvxViewModelRequest<PaymentOptionsViewModel>.GetDefaultRequest());
                }
            }
            else
            {
                moveForeward(viewDispatcher);
            }
        }

        /// <summary>
        /// Subclasses can override where an order past payment goes; by default it goes to the main
        /// screen.
        /// </summary>
        protected virtual void moveForeward(IMvxViewDispatcher viewDispatcher)
		{
			viewDispatcher.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());
        }
    }
}
