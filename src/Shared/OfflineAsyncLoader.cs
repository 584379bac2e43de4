/*
 * Stands in for the server loader when the app runs offline. GeneralAsyncLoad picks an action from
 * substrings of the request URL, then changes shared AppManager state (user, active order, last
 * scanned id) or navigates directly. A cart scan seeds a fixed item catalogue and an empty order.
 * Item scans and deletes then look up the last scanned barcode in that catalogue, update order
 * lines and totals, and refresh MainViewModel. Every call completes at once with true.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Shared.MivaLin.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Shared
{
    public class OfflineAsyncLoader : MvxViewModel, IAsyncLoader
    {
        /// <summary>
        /// Catalogue keyed by barcode. It stays null until a cart scan runs addItems, so item
        /// handling depends on a cart having been scanned first.
        /// </summary>
        Dictionary<string, ScannedItem> scannedItems;
        public Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            // Branches are tested in this order and the first match wins, so a URL containing both
            // "signin" and "checkout" is handled as sign-in.
            if (url.Contains("signin"))
            {
                goToCartViewModel();
            }
            else if (url.Contains("scan/cart"))
            {
                goToMainViewModel(obj, viewModel);
            }
            else if (url.Contains("scan/item") || url.Contains("delete"))
            {
                handleItem(obj, viewModel);
            }
            else if (url.Contains("checkout"))
            {
                goToCheckoutViewModel(obj, viewModel);
            }
            else if (url.Contains("releaseorder"))
            {
                releaseOrder();
            }
            else if (url.Contains("order/post"))
            {
                AppManager.instance.activeOrder.status = OrderStatus.Pending;
            }
            else
            {
                // A URL matching none of the substrings only shows a popup; no user or order state
                // changes.
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new DemoOfflineOperationIsNotAllowedSmartException(), viewModel);
            }

            // Neither responseStreamHandler nor errorStreamHandler is ever called; callers get
            // only a completed true task.
            return Task.FromResult(true);
        }

        private void goToCartViewModel()
        {
            // The same fixed uuid goes on both the profile and the user so the two match.
            var exampleUUID = "5";
            var exampleProfile = new Profile
                {
                    appVersion = LanguageUtils.LocalizedString("mivalin"),
                    uuid = exampleUUID
                };
            var exampleUser = new AppUser
            {
                profile = exampleProfile,
                uuid = exampleUUID
            };

            AppManager.instance.appUser = exampleUser;
            // Hides the progress HUD, then reports sign-in completion; nothing is sent anywhere.
            Mvx.Resolve<IHud>().Hide();
            Mvx.Resolve<ILocalizationUtil>().SignInCompleted();
        }

        private void goToMainViewModel(object obj, BaseViewModel viewModel)
        {
            // The request must be a ScanCartRequest. A barcode is accepted only when it is exactly
            // 16 characters and both starts and ends with "743"; any other value shows the
            // cart-not-found popup.
            var req = obj as ScanCartRequest;
            if (req.cartBarcode.Length == 16
                && req.cartBarcode.StartsWith("743")
                && req.cartBarcode.EndsWith("743"))
            {
                // The catalogue is rebuilt on each accepted cart scan, and the order below
                // replaces any active one, so the session restarts with no lines and zero totals.
                addItems();
                var orderJson = "{\"id\":2276,\"orderId\":2276,\"items\":[],\"carts\":[{\"id\":8,\"barcode\":\"10007\",\"weight\":838.0,\"calibrationDate\":1513080720000}],\"totalPrice\":0.0,\"totalGrossPrice\":0.0,\"totalItems\":0,\"memberId\":null,\"store\":{\"id\":2,\"mpConnectivityDetails\":null},\"lastValidation\":{\"probability\":0.0,\"startTime\":1543757987866,\"endTime\":null,\"isSuccessfull\":false,\"validationReason\":\"Unknown\",\"possibleMissingItems\":[],\"gaussianValidatorResult\":{\"probability\":0.0,\"time\":1543757987866,\"isSuccessfull\":false,\"validationReason\":\"Unknown\",\"stdDev\":0.0,\"grossWeight\":0.0,\"realWeight\":0.0,\"weightGap\":0.0}},\"calculatedProbability\":0.0,\"promotions\":null,\"rewards\":[],\"status\":\"Active\",\"pushed\":false,\"interventionResults\":[],\"weightGap\":0.0}";
                // The fixed JSON describes an Active order with no items and zero totals; later
                // item scans add to it.
                var order = JsonConvert.DeserializeObject<SmartOrder>(orderJson);
                AppManager.instance.activeOrder = order;
                this.ShowViewModel<MainViewModel>();
            }
            else
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new DemoOfflineCartNotFoundSmartException(), viewModel);
            }
        }

        private void addItems()
        {
            // A fresh dictionary is created each time. generateItem uses Add, so a barcode
            // repeated across the two lists would throw rather than overwrite.
            scannedItems = new Dictionary<string, ScannedItem>();
            addIsraeliItems();
            addGermanItems();
        }

        private void addIsraeliItems()
        {
            generateItem("Chocolate Pudding", 5.90, "7290000068169");
            generateItem("Vinegar Cucumbers", 6.30, "7290002057451");
            generateItem("Bread Crumbs", 5.00, "7290100700075");
            generateItem("Black Coffee", 7.90, "7290000419107");
            generateItem("Tomato Ketchup", 6.90, "8715700420158");
            generateItem("Pringles", 9.90, "038000138416");
            generateItem("Toilet Cleaner", 19.90, "7290100924464");
            generateItem("Tomato Mash", 4.50, "7290000209913");
            generateItem("Iron Sourcing Pad", 6.90, "7290012931871");
            generateItem("Paper Towels", 7.90, "7290000190532");
            generateItem("Fusilli Pasta", 4.90, "8076802085981");
            generateItem("Sliced Mushrooms", 4.90, "7290008175814");
            generateItem("Lemon Juice", 6.90, "90087998");
            generateItem("Nugat Bamba", 4.90, "7290100687109");
            generateItem("Chicken Soup Powder", 15.90, "7290100689301");
        }

        private void addGermanItems()
        {
            generateItem("Buitoni Spaghetti", 1.59, "8000270019681");
            generateItem("Barilla Pasta Sauce", 1.49, "8076809513395");
            generateItem("Langnese Hönig", 3.99, "4023300490117");
            generateItem("Bertolli Olivenöl", 5.79, "8000010005332");
            generateItem("Nescafe Classic", 4.99, "4005500005827");
            generateItem("Oro Tomaten", 1.29, "40081236");
            generateItem("Müsli", 2.99, "4104420019805");
            generateItem("Ariel Colorwaschmittel", 3.99, "8001090346346");
            generateItem("Oryza Natur Reis", 2.89, "4006237630115"); //Reis
        }

        /// <summary>
        /// Builds one catalogue entry with price and unitPrice both set to the given price and the
        /// item id equal to its barcode. The weighted flag comes from IItemBarcoderUtil, given only
        /// the barcode.
        /// </summary>
        private void generateItem(string name, double price, string barcode)
        {
            var barcoder = Mvx.Resolve<IItemBarcoderUtil>();
            var item = new Item { name = name, price = price, barcode = barcode };
            item.id = barcode;
            var scannedItem = new ScannedItem
            {
                scannedBarcode = barcode,
                price = price,
                unitPrice = price,
                isWeightedItem = barcoder.isWeightedItem(barcode),
                item = item,
                rewards = new List<PriceReductionReward>()
            };
            scannedItems.Add(barcode, scannedItem);
        }

        private void handleItem(object obj, BaseViewModel viewModel)
        {
            // quantity stays 0 when obj is neither request type, and the steps below still run
            // with that zero.
            var quantity = 0;
            if (obj is ScanItemRequest)
            {
                var req = obj as ScanItemRequest;
                quantity = req.quantity;
            }
            else if (obj is DeleteItemRequest)
            {
                var req = obj as DeleteItemRequest;
                // A delete becomes a negative quantity so the same add/update path can subtract;
                // deleting 2 gives -2.
                quantity = req.quantity.Value * (-1);
            }
            // The barcode looked up is AppManager.instance.LastScanned, not a value carried in the
            // request.
            var scannedItem = findOfflineScannedItem(quantity, viewModel);
            if (scannedItem == null)
            {
                return;
            }
            AppManager.instance.LastScannedId = scannedItem.item.id;

            // Order matters: the line is merged or added first, then lines at zero or below are
            // dropped, then totals are adjusted.
            addOrUpdateOfflineItemInActiveOrder(scannedItem, quantity);
            removeItemFromActiveOrderListIfNeccessary();

            updatePrice(quantity, scannedItem);

            if (viewModel is MainViewModel)
            {
                ((MainViewModel)viewModel).updateView();
            }
        }

        private static void updatePrice(int quantity, ScannedItem osi)
        {
            // Totals change by the delta only; deleting 2 of an item priced 5.90 lowers totalItems
            // by 2 and totalPrice by 11.80.
            var sum = osi.item.price * quantity;
            AppManager.instance.activeOrder.totalItems += quantity;
            AppManager.instance.activeOrder.totalPrice += sum;
        }

        private ScannedItem findOfflineScannedItem(int quantity, BaseViewModel viewModel)
        {
            var barcode = AppManager.instance.LastScanned;

            if (scannedItems.ContainsKey(barcode))
            {
                var originalItem = scannedItems[barcode];
                // A new ScannedItem is built from the catalogue entry, with price set to unitPrice
                // times quantity (3 at 4.90 gives 14.70). The entry's own fields are not assigned
                // here.
                var osi = new ScannedItem(originalItem);
                osi.price = originalItem.unitPrice * quantity;
                osi.quantity = quantity;
                return osi;
            }
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(new DemoOfflineItemNotFoundSmartException(), viewModel);
            return null;
        }

        private void addOrUpdateOfflineItemInActiveOrder(ScannedItem osi, int quantity)
        {
            var itemInActiveOrder = AppManager.instance.activeOrder.items.FirstOrDefault(si => si.scannedBarcode == osi.item.barcode);
            // Weighted items always get a new line, even if their barcode is already present.
            // Others merge into the matching line, which is repriced as item.price times the new
            // quantity.
            if (itemInActiveOrder == null || osi.isWeightedItem)
            {
                AppManager.instance.activeOrder.items.Add(osi);
            }
            else
            {
                itemInActiveOrder.quantity += quantity;
                itemInActiveOrder.price = itemInActiveOrder.item.price * itemInActiveOrder.quantity;
            }
        }

        private void removeItemFromActiveOrderListIfNeccessary()
        {
            // Iterates a snapshot so lines can be removed from the live list inside the loop.
            var itemsCopy = new List<ScannedItem>(AppManager.instance.activeOrder.items);
            foreach (var existOrdersItem in itemsCopy)
            {
                // The clicked flag is cleared on every line, not only on removed ones.
                existOrdersItem.clicked = false;
                if (existOrdersItem.quantity <= 0)
                {
                    AppManager.instance.activeOrder.items.Remove(existOrdersItem);
                }
            }
        }

        private void goToCheckoutViewModel(object obj, BaseViewModel viewModel)
        {
            var req = obj as CheckoutRequest;
            var barcode = req.scannedBarcode;
            // Only the barcode "10005" marks the order Pending and opens the POS payment screen;
            // any other barcode opens EwpsViewModel.
            if (barcode == "10005")
            {
                goToGreenWaveViewModel();
            }else
            {
                goToRedWaveViewModel();
            }
        }

        private void releaseOrder()
        {
            // Extra attributes, the user and the order are all cleared before navigating, so the
            // splash screen starts with no session.
            AppManager.instance.CleanAdditionalAttributes();
            AppManager.instance.appUser = null;
            AppManager.instance.activeOrder = null;
            goToSplashScreen();
        }

        private void goToRedWaveViewModel()
        {
            this.ShowViewModel<EwpsViewModel>();
        }

        private void goToGreenWaveViewModel()
        {
            // Sets the same Pending status the order/post branch sets, before opening the POS
            // payment screen.
            AppManager.instance.activeOrder.status = OrderStatus.Pending;
            this.ShowViewModel<PosPaymentViewModel>();
        }

        private void goToSplashScreen()
        {
            this.ShowViewModel<SplashScreenViewModel>();
        }
    }
}
