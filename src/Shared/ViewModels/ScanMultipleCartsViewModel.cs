/*
 * Screen for scanning several carts into the active order. Each scan response replaces
 * AppManager's active order, and the cart count is then refreshed on the main thread. Done moves
 * on only when at least one cart exists and otherwise shows the order-without-cart popup.
 * RemoveCart opens the remove-cart screen. GoBack chooses a destination from the active order's
 * state and returns false only when it blocked navigation.
 */
using System;
using System.Text;

using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Cirrious.CrossCore;

namespace Shared
{
    public class ScanMultipleCartsViewModel : ScanCartBaseViewModel
    {

        private int _cartsCount;
        public int CartsCount
        {
            get { return _cartsCount; }
            set
            {

                // The setter notifies only CartsCount, while updateView writes the field directly
                // and raises every property instead.
                _cartsCount = value;
                RaisePropertyChanged(() => CartsCount);

            }
        }

        public override void Start()
        {

            base.Start();
            updateView();
        }

        void updateView()
        {

            InvokeOnMainThread(() =>
            {

                // With no active order, the count keeps its previous value and nothing is raised.
                if (AppManager.instance.activeOrder == null)
                {
                    return;
                }


                _cartsCount = AppManager.instance.activeOrder.carts.Count;
                RaiseAllPropertiesChanged();
            });

        }


        protected override void scanCartCallback(byte[] byteContent, Boolean silent)
        {
            var responseStr = System.Text.Encoding.UTF8.GetString(byteContent);
            // The order swap and the refresh request happen under a lock on this instance.
            lock (this)
            {
                var orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseStr);

                AppManager.instance.activeOrder = orderResponse.order;

                updateView();
            }


        }


        public IMvxCommand RemoveCart
        {
            get
            {

                return new MvxCommand(() => GoRemoveCart());
            }
        }

        void GoRemoveCart()
        {

            ShowViewModel<RemoveCartViewModel>();

        }


        public IMvxCommand Done
        {
            get
            {

                return new MvxCommand(() => moveForeward());
            }
        }

        void moveForeward()
        {
            // For example, with a count of 0 the popup shows and the screen stays put.
            if (CartsCount > 0)
            {
                ShowViewModel<MainViewModel>();
            }
            else
            {
                ShowNoCartsException();

            }
        }

        /// <summary>
        /// The cases are checked in order: with no order, go to cart scan; with carts, go to main;
        /// with items but no carts, show the popup and return false; with an empty order, go to
        /// cart scan.
        /// </summary>
        public bool GoBack()
        {

            if (AppManager.instance.activeOrder == null)
            { 
				ShowViewModel<ScanCartViewModel>();
                return true ;
            }
            if (AppManager.instance.activeOrder.carts.Count > 0)
            {
                ShowViewModel<MainViewModel>();
                return true;
            }
            else if (AppManager.instance.activeOrder.items.Count > 0)
            {
                ShowNoCartsException();
                return false;
            }
            else
            {
				ShowViewModel<ScanCartViewModel>();
                return true ;
            }
        }


		private void ShowNoCartsException(){
			
			Mvx.Resolve<ISmartPopup>().PopupDisplayer(new OrderWithoutCartSmartException(), this,null);
		}
		
		protected override bool ReportWarning(SmartException smartException,
											   Action<byte[],bool> responseStreamHandler,
											   Action<byte[],bool> errorStreamHandler,
											   byte[] byteContent ,bool silent)
		{
			// Only the admin-inactive code with a true stored attribute is treated as a normal
			// response; unlike the remove-cart screen, order-without-cart goes to the base
			// handling.
			if (smartException.code == SmartException.AdminServiceInactiveExceptionCode &&
			 ((bool)AppManager.instance.GetObjectFromAdditionalAttributes(smartException.code.ToString()))){
				
				responseStreamHandler(byteContent,silent);
			
				return true;
			}
			else{

				return base.ReportWarning(smartException,responseStreamHandler,errorStreamHandler,byteContent,silent);
			}
		}





	}
}
