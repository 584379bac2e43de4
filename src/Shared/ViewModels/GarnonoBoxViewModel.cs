/*
 * Shows the shared cart's current weight next to a newly measured weight, and saves that new
 * weight to the server. GetWeight posts a barcode and parses the reply into cartNewWeight.
 * GoWeight copies cartNewWeight onto the cart, and AddWeight posts the cart; the reply then
 * replaces AppManager's cart. Both replies end in updateView, which rebuilds the labels on the
 * main thread.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Json;
using Shared.MivaLin.Model;
using System.Globalization;

namespace Shared
{
    public class GarnonoBoxViewModel : GarnonoBoxParentViewModel
    {
        /// <summary>
        /// Stays 0 until a GetWeight reply arrives, so running GoWeight before that writes weight 0
        /// to the cart.
        /// </summary>
        double cartNewWeight = 0;

        /// <summary>
        /// Proxies AppManager.instance.Cart, so reads and writes here change the cart seen across
        /// the app.
        /// </summary>
        Cart cart
        {
            get { return AppManager.instance.Cart; }
            set { AppManager.instance.Cart = value; }
        }

        public override void updateView()
        {
            var cartNumber = AppManager.instance.Cart?.number.ToString();
            InvokeOnMainThread(() =>
            {
                // Without a cart, the labels are left as they were.
                if (cart != null)
                {
                    _lastItemWeight = LanguageUtils.LocalizedString("currentWeight") + " - " + cart.weight.ToString();
                    _itemDesc = LanguageUtils.LocalizedString("cartId") + " - " + cart.number.ToString();
                    _itemWeight = LanguageUtils.LocalizedString("newWeight") + " - " + cartNewWeight;
                    RaiseAllPropertiesChanged();
                }
            });
        }

        public override IMvxCommand GoWeight
        {
            set { }

            get
            {
                return new MvxCommand(async () =>
                {

                    cart.weight = cartNewWeight;
                    await AddWeight();

                });
            }
        }

        public async Task<bool> AddWeight()
        {
            return await GeneralAsyncLoad(Configuration.getAddCartFullURL(), cart, ProcessAddResponse);
        }

        private void ProcessAddResponse(byte[] byteContent, bool silent)
        {

            string responseString = System.Text.Encoding.UTF8.GetString(byteContent);

            var responseValue = JsonValue.Parse(responseString);
            // The cart returned by the server replaces the shared one.
            cart = Cart.toObj(responseValue.ToString());
            updateView();
        }


        public async Task<bool> GetWeight(string barcode)
        {
            return await GeneralAsyncLoad(Configuration.getWeightFromBoxFullURL(), barcode, ProcessGetWeightResponse);
        }

        private void ProcessGetWeightResponse(byte[] byteContent, bool silent)
        {

            string responseString = System.Text.Encoding.UTF8.GetString(byteContent);
            // Parsing with the "en" culture expects a dot as decimal point whatever the device
            // locale, so "12.5" gives 12.5. Non-numeric text throws.
            CultureInfo culture = new CultureInfo("en");
            cartNewWeight = Double.Parse(responseString, culture);
            updateView();
        }
    }
}
