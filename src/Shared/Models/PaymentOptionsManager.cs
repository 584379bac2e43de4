/*
 * Turns a chosen PaymentOption into navigation. HandlePaymentOption resolves the MvvmCross view
 * dispatcher from the IoC container on every call and passes it to a per-type helper that requests
 * the next view model. Credit card and cashier choices each lead to a specific screen.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Shared.MivaLin.Model;

namespace Shared
{
    public class PaymentOptionsManager
    {
        public static void HandlePaymentOption(PaymentOption option)
        {
            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();

            // A type with no case here falls through without showing anything.
            switch (option.paymentOptionsType)
            {
                case (PaymentOptionsType.CreditCard):
                    showCreditCardViewModel(viewDispatcher);
                    break;
                case (PaymentOptionsType.Cashier):
                    showCashierViewModel(viewDispatcher);
                    break;
                case (PaymentOptionsType.AliPay):
                    showAliPayViewModel(viewDispatcher);
                    break;
                case (PaymentOptionsType.WeChat):
                    showWeChatViewModel(viewDispatcher);
                    break;
                case (PaymentOptionsType.ICBC):
                    showICBCViewModel(viewDispatcher);
                    break;
            }
        }

        private static void showCreditCardViewModel(IMvxViewDispatcher viewDispatcher)
        {
            // A user with no saved paymentData is sent to enter details first; one who has it goes
            // to the saved-payment screen. The user is read from the shared AppManager singleton
            // at the moment of selection.
            if(AppManager.instance.appUser.paymentData == null)
            {
                viewDispatcher.ShowViewModel(MvxViewModelRequest<UserDetailsViewModel>.GetDefaultRequest());
            }
            else
            {
                viewDispatcher.ShowViewModel(MvxViewModelRequest<SavedPaymentUserViewModel>.GetDefaultRequest());
            }
        }
        private static void showCashierViewModel(IMvxViewDispatcher viewDispatcher)
        {
            viewDispatcher.ShowViewModel(MvxViewModelRequest<PosPaymentViewModel>.GetDefaultRequest());
        }
        private static void showAliPayViewModel(IMvxViewDispatcher viewDispatcher)
        {

        }
        private static void showWeChatViewModel(IMvxViewDispatcher viewDispatcher)
        {

        }
        private static void showICBCViewModel(IMvxViewDispatcher viewDispatcher)
        {

        }

    }

}
