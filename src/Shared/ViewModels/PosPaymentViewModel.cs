/*
 * Runs the bag step of checkout before an order goes to the cashier. On start, GetBagsModels
 * either downloads the store's bags, merges the active order's quantities into existing bags, or
 * forwards the order at once. sendOrderToCashier posts the order only when every intervention is
 * approved and the status is not Pending or Paid, then sets FinishedWithBags. Plus, minus and
 * spinner changes reach AddItem or DeleteItem, whose server replies replace the active order and
 * refresh one row. On network failure for scans or deletes the class switches to offline mode,
 * edits the order locally and syncs it.
 */
using System;

using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using System.Windows.Input;
using Cirrious.CrossCore;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text;

namespace Shared
{
    public class PosPaymentViewModel : BaseCheckoutViewModel
    {

        private SmartOrder order;
        /// <summary>
        /// Static, so a later instance can unsubscribe the handler registered by an earlier one;
        /// SubscribeMessenger overwrites these and UnsubsribeMessenger reads them.
        /// </summary>
        protected static MvxSubscriptionToken _tokenAdd;
        protected static MvxSubscriptionToken _tokenDel;

        /// <summary>
        /// The bag row being changed; handleQuantityChanged and ChangeOrderResponse use it to
        /// recompute its price and find its index in Bags.
        /// </summary>
        public ScannedItem currentScannedItemChange;
        public bool isPlusTapped;

        private bool _refreshTable;
        /// <summary>
        /// Toggled rather than set to true, so every flip raises a change notification; the value
        /// itself carries no meaning.
        /// </summary>
        public bool RefreshTable
        {
            get => _refreshTable;
            set
            {
                _refreshTable = value;
                RaisePropertyChanged(() => RefreshTable);
            }
        }

        /// <summary>
        /// -1 until a row changes; afterwards the index of the changed item in Bags, which is also
        /// -1 when that item is not in Bags.
        /// </summary>
        private int _refreshRow = -1;
        public int RefreshRow
        {
            get => _refreshRow;
            set
            {
                _refreshRow = value;
                RaisePropertyChanged(() => RefreshRow);
            }
        }


        /// <summary>
        /// Set by SyncOrderToServer so that a network failure on a sync URL shows the timeout popup
        /// only after Done was pressed; BaseReportError clears it once shown.
        /// </summary>
        bool ClickedOnDone;
        bool _posPaymentScreenComplete;
        bool _finishedWithBags;
        double _price;
        /// <summary>
        /// Static, so the list outlives this instance: when the screen is opened again,
        /// GetBagsModels takes the non-null branch and resyncs instead of downloading again.
        /// </summary>
        static ObservableCollection<ScannedItem> _bags;

        #region Constructor & Load

        public PosPaymentViewModel() : base()
        {
            PosPaymentComplete = false;
        }

        public override void Start()
        {
            base.Start();
            load();
        }

        /// <summary>
        /// Plain flag with no change notification, unlike FinishedWithBags.
        /// </summary>
        public bool PosPaymentComplete
        {
            get => _posPaymentScreenComplete;
            set => _posPaymentScreenComplete = value;
        }

        /// <summary>
        /// Set to true on each path that ends the bag step: order already Pending or Paid,
        /// intervention not approved, cashier post answered, or advice note already sent.
        /// </summary>
        public bool FinishedWithBags
        {
            get => _finishedWithBags;
            set
            {
                _finishedWithBags = value;
                RaisePropertyChanged(() => FinishedWithBags);
            }
        }

        /// <summary>
        /// GetBagsModels is async void and is not awaited, so updateView runs as soon as it yields,
        /// before any bag download has finished.
        /// </summary>
        void load()
        {
            GetBagsModels();
            updateView();
        }
        private void updateView()
        {
            if (CheckAppUserIsActive("PosPaymentViewModel"))
            {
                InvokeOnMainThread(() =>
                {
                    order = AppManager.instance.activeOrder;
                    _price = AppManager.instance.activeOrder.totalPrice;
                    _orderId = order.id.ToString();
                    RaiseAllPropertiesChanged();
                });
            }
        }
        #endregion

        #region Commands&Inputs
        public string Price
        {
            get
            {
                // Rounded to two places for display with the current culture, e.g. 7.456 gives
                // "7.46".
                return (Math.Round(_price, 2) ).ToString();
            }
            set
            {
                // Besides storing the parsed value, the setter writes it into the active order's
                // totalPrice; double.Parse throws on non-numeric text.
                _price = double.Parse(value);
                AppManager.instance.activeOrder.totalPrice = _price;
                RaisePropertyChanged(() => Price);
            }
        }

        public IMvxCommand PayInApp
        {
            get
            {
                // Only admin users are sent to user details; for others the command does nothing,
                // and the setter ignores assignments.
                return new MvxCommand(() =>
                {
                    Settings settigns = AppManager.instance.settings;
                    if (settigns.IsAdmin)
                        ShowViewModel<UserDetailsViewModel>();
                });
            }
            set
            {

            }
        }


        public ObservableCollection<ScannedItem> Bags
        {
            get => _bags;
            set
            {
                _bags = value;
                RaisePropertyChanged(() => Bags);
            }
        }

        /// <summary>
        /// For an order that is neither Pending nor Paid: if bags are already loaded, quantities
        /// are resynced, the table is flipped for a redraw and the order is forwarded when the
        /// DidChooseBags attribute is true; if no bags exist, the localized hasBags flag parses to
        /// true and the status is Validated, the store's bags are downloaded into
        /// GetAllBagsResponse; otherwise the order goes straight to the cashier. Pending or Paid
        /// orders end the step at once.
        /// </summary>
        public async void GetBagsModels()
        {
            SmartOrder currentOrder = AppManager.instance.activeOrder;
            var status = currentOrder.status;
            if (status != OrderStatus.Pending && status != OrderStatus.Paid)
            {
                if (Bags != null)
                {
                    syncOrderWithBags();
                    RefreshTable = !RefreshTable;
                    // Unboxing cast that throws if the stored attribute is null or not a bool.
                    bool didChooseBags = (bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidChooseBagsKey);
                    if (didChooseBags)
                        sendOrderToCashier();
                }
                else if (bool.Parse(LanguageUtils.LocalizedString("hasBags")) && status == OrderStatus.Validated)
                {
                    // The bool.Parse in the condition above throws unless the localized hasBags
                    // string reads as true or false.
                    await GeneralAsyncLoad(Configuration.getBagsFullUrl(), currentOrder.store.id, GetAllBagsResponse, true);
                }
                else
                {
                    sendOrderToCashier();
                }
            }
            else
            {
                FinishedWithBags = true;
            }
        }

        private ScannedItem generateItem(ScannedItem scannedItem)
        {
            // Changes the passed item in place and returns that same object.
            scannedItem.scannedBarcode = scannedItem.item.barcode;
            return scannedItem;
        }

        /// <summary>
        /// Deserializes the downloaded bags. For each locally edited bag in bagsToSend whose item
        /// id is found, the downloaded entry is replaced by the local one and moved to the front,
        /// e.g. downloaded [A, B, C] with local C' gives [C', A, B]. A null or empty result skips
        /// the bag step and forwards the order.
        /// </summary>
        protected void GetAllBagsResponse(byte[] byteContent, bool silent)
        {
            string json = Encoding.UTF8.GetString(byteContent);
            // Locking this instance serializes the handler with ChangeOrderResponse and
            // SyncOrderResponse, which lock the same object.
            lock (this)
            {
                var allBags = JsonConvert.DeserializeObject<ObservableCollection<ScannedItem>>(json);
                if (allBags != null && allBags.Count() > 0)
                {
                    if (bagsToSend.Count > 0)
                    {
                        foreach (var si in bagsToSend)
                        {
                            var exsistingScannedItem = allBags.FirstOrDefault(i => si.item.id.Equals(i.item.id));
                            if (exsistingScannedItem != null)
                            {
                                allBags.Remove(exsistingScannedItem);
                                allBags.Insert(0, si);
                            }
                        }
                    }
                    Bags = allBags;
                    syncOrderWithBags();
                    RefreshTable = !RefreshTable;
                }
                else
                    sendOrderToCashier();
            }
        }

        /// <summary>
        /// Locally edited bags, one entry per item id; static so it survives instances, replaced
        /// after a sync reply and cleared when the order is released.
        /// </summary>
        private static ObservableCollection<ScannedItem> bagsToSend = new ObservableCollection<ScannedItem>();

        /// <summary>
        /// Online, the order is forwarded to the cashier directly; offline, a sync request goes
        /// first and SyncOrderResponse forwards the order after it.
        /// </summary>
        public async void SyncOrderToServer()
        {
            ClickedOnDone = true;
            if (BaseViewModel.isOffline)
            {
                OrderSyncRequest orderSyncRequest = new OrderSyncRequest();
                await GeneralAsyncLoad(Configuration.getSyncOrderFullUrl(), orderSyncRequest, SyncOrderResponse);
            }
            else
            {
                sendOrderToCashier();
            }
        }

        // Called from SyncOrderToServer - Called after Done is Clicked and Checkout is in offline mode
        protected async void SyncOrderResponse(byte[] byteContent, bool silent)
        {
            // IsLoading covers only parsing and state updates; the cashier post below begins after
            // it is cleared.
            IsLoading = true;
            string json = Encoding.UTF8.GetString(byteContent);
            lock (this)
            {
                OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(json);
                SmartOrder order = orderResponse.order;
                // A reply without an order leaves the active order and price untouched, but
                // bagsToSend is still reset and the order is still forwarded.
                if (order != null)
                {
                    AppManager.instance.activeOrder = order;
                    Price = order.totalPrice.ToString();
                }
            }
            bagsToSend = new ObservableCollection<ScannedItem>();
            IsLoading = false;

            // The forward runs on a thread-pool task after a 30 ms sleep instead of inline.
            await System.Threading.Tasks.Task.Run(() =>
            {
                System.Threading.Thread.Sleep(30);
                sendOrderToCashier();
            });
        }


        private async void sendOrderToCashier()
        {
            SmartOrder currentOrder = AppManager.instance.activeOrder;
            OrderStatus status = currentOrder.status;
            // Starts true and becomes false at the first unapproved result, after which later
            // results are not read; e.g. approved, rejected, approved gives false, and an empty
            // list leaves it true.
            bool approvedIntervention = true;
            foreach (var result in currentOrder.interventionResults)
            {
                if (approvedIntervention)
                    approvedIntervention = result.approved;
            }
            // Orders that are already Pending or Paid are not posted again.
            if (status == OrderStatus.Pending || status == OrderStatus.Paid)
            {
                FinishedWithBags = true;
            }
            else if (approvedIntervention)
            {
                await GeneralAsyncLoad(Configuration.getPostOrderToCashierEndPoint(), AppManager.instance.activeOrder.id, ProcessOrderResponse);
            }
            else
            {
                // An unapproved intervention ends the step without posting; the order keeps its
                // status.
                FinishedWithBags = true;
            }
        }

        protected void ProcessOrderResponse(byte[] byteContent, bool silent)
        {
            // The reply body is not read; any reply that reaches this handler marks the order
            // Pending locally.
            AppManager.instance.activeOrder.status = OrderStatus.Pending;
            FinishedWithBags = true;
        }

        public override void SubscribeMessenger()
        {
            // With no messenger nothing is subscribed, and the static tokens keep whatever they
            // held.
            if (_messenger == null)
                return;

            // When any subscription for the message type exists, the token kept from the last call
            // is unsubscribed before a new one is stored; messages then run the add and delete
            // commands as a tap would.
            if (_messenger.CountSubscriptionsFor<AddItemMessage>() != 0)
                _messenger.Unsubscribe<AddItemMessage>(_tokenAdd);
            _tokenAdd = _messenger.Subscribe<AddItemMessage>(message =>
            {
                AddItemCommand.Execute(message.scannedItem);
            });
            if (_messenger.CountSubscriptionsFor<DeleteItemMessage>() != 0)
                _messenger.Unsubscribe<DeleteItemMessage>(_tokenDel);
            _tokenDel = _messenger.Subscribe<DeleteItemMessage>(message =>
            {
                DeleteItemCommand.Execute(message.scannedItem);
            });
        }

        /// <summary>
        /// Created lazily on first get and reused afterwards; the ICommand setter ignores
        /// assignments.
        /// </summary>
        protected MvxCommand<ScannedItem> _addItemCommand;

        public ICommand AddItemCommand
        {
            get
            {
                _addItemCommand = _addItemCommand ?? new MvxCommand<ScannedItem>((scannedItem) =>
                {
					// int.Parse throws if the localized limit is not an integer. Only exact
					// equality is checked: with a limit of 10, quantity 10 reports a
					// quantity-limit error and 9 adds one more.
					int limitedSpinnerQuantity = int.Parse(LanguageUtils.LocalizedString("limitedSpinnerQuantity"));
                    if (scannedItem.quantity == limitedSpinnerQuantity)
                    {
                        QuantityLimitSmartException exception = new QuantityLimitSmartException();
                        ReportError(exception);
                    }
                    else
                    {
                        isPlusTapped = true;
                        currentScannedItemChange = scannedItem;
                        AddItem(scannedItem.item.barcode);
                    }
                });
                return _addItemCommand;
            }
            set
            {

            }
        }

        /// <summary>
        /// Applies an increase locally. An item found in neither list gets copies in both
        /// bagsToSend and the active order. An item only in the order gets a bagsToSend copy
        /// holding just the delta, and the order line grows. An item in both has both grown. An
        /// item in bagsToSend but not in the order changes only the bag row.
        /// </summary>
        private void addItemInClient(ScannedItem scannedItem, int quantity = 1)
        {
            scannedItem.quantity += quantity;
            var existsingItemInBagsToSend = bagsToSend.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            var existsingItemInActiveOrder = AppManager.instance.activeOrder.items.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));

            if (existsingItemInBagsToSend == null && existsingItemInActiveOrder == null)
            {
                ScannedItem itemInBagsToSend = new ScannedItem(scannedItem);
                bagsToSend.Add(itemInBagsToSend);
                ScannedItem itemInActiveOrder = new ScannedItem(scannedItem);
                AppManager.instance.activeOrder.items.Add(itemInActiveOrder);
            }
            else if (existsingItemInBagsToSend == null && existsingItemInActiveOrder != null)
            {
                ScannedItem itemInBagsToSend = new ScannedItem(scannedItem);
                itemInBagsToSend.quantity = quantity;
                bagsToSend.Add(itemInBagsToSend);
                existsingItemInActiveOrder.quantity += quantity;
            }
            else if (existsingItemInBagsToSend != null && existsingItemInActiveOrder != null)
            {
                existsingItemInBagsToSend.quantity += quantity;
                existsingItemInActiveOrder.quantity += quantity;
            }
            handleQuantityChanged();
        }

        protected MvxCommand<ScannedItem> _deleteItemCommand;

        public ICommand DeleteItemCommand
        {
            get
            {
                _deleteItemCommand = _deleteItemCommand ?? new MvxCommand<ScannedItem>((scannedItem) =>
                {
                    // Minus is ignored at zero, so this command never asks the server to go below
                    // zero.
                    if (scannedItem.quantity > 0)
                    {
                        isPlusTapped = false;
                        currentScannedItemChange = scannedItem;
                        DeleteItem(scannedItem.item.barcode);
                    }
                });
                return _deleteItemCommand;
            }
            set
            {

            }
        }

        /// <summary>
        /// Mirror of addItemInClient for decreases: a new bagsToSend entry records the negative
        /// delta, e.g. removing 1 gives quantity -1. Lines that reach exactly zero are removed from
        /// the order or from bagsToSend. An item missing from the active order changes only the bag
        /// row.
        /// </summary>
        private void deleteItemInClient(ScannedItem scannedItem, int quantity = 1)
        {
            scannedItem.quantity -= quantity;
            var existsingItemInBagsToSend = bagsToSend.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            var existsingItemInActiveOrder = AppManager.instance.activeOrder.items.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            if (existsingItemInBagsToSend == null && existsingItemInActiveOrder != null)
            {
                ScannedItem itemInBagsToSend = new ScannedItem(scannedItem);
                itemInBagsToSend.quantity = -quantity;
                bagsToSend.Add(itemInBagsToSend);
                existsingItemInActiveOrder.quantity -= quantity;
            }
            else if (existsingItemInBagsToSend != null && existsingItemInActiveOrder != null)
            {
                existsingItemInBagsToSend.quantity -= quantity;
                existsingItemInActiveOrder.quantity -= quantity;
            }

            if (existsingItemInActiveOrder != null && existsingItemInActiveOrder.quantity == 0)
            {
                AppManager.instance.activeOrder.items.Remove(existsingItemInActiveOrder);
            }

            if (existsingItemInBagsToSend != null && existsingItemInBagsToSend.quantity == 0)
            {
                bagsToSend.Remove(existsingItemInBagsToSend);
            }
            handleQuantityChanged();
        }

        private void handleQuantityChanged()
        {
            // Recomputes the row's price from unit price and quantity, e.g. 0.25 × 4 = 1.0; both
            // currentScannedItemChange and Bags must already be set.
            currentScannedItemChange.price = currentScannedItemChange.unitPrice * currentScannedItemChange.quantity;
            RefreshRow = Bags.IndexOf(currentScannedItemChange);
        }

        /// <summary>
        /// LastScanned is recorded first because the offline path rebuilds the item from it.
        /// Offline, the removal is applied locally as a negative quantity and synced; online, a
        /// delete request is sent and ChangeOrderResponse applies the reply.
        /// </summary>
        public async void DeleteItem(string barcode, int quantity = 1)
        {
            AppManager.instance.LastScanned = barcode;
            isPlusTapped = false;
            if (BaseViewModel.isOffline)
            {
                SyncOrderAfterOfflineDetected(-quantity);
                return;
            }
            DeleteItemRequest deleteItemRequest = new DeleteItemRequest(barcode, quantity);
            await GeneralAsyncLoad(Configuration.deleteLineFullURL(), deleteItemRequest, ChangeOrderResponse);
        }

        /// <summary>
        /// Same flow as DeleteItem with a positive quantity and a scan request.
        /// </summary>
        public async void AddItem(string barcode, int quantity = 1)
        {
            AppManager.instance.LastScanned = barcode;
            isPlusTapped = true;
            if (BaseViewModel.isOffline)
            {
                SyncOrderAfterOfflineDetected(quantity);
                return;
            }
            ScanItemRequest scanItemRequest = new ScanItemRequest(barcode, quantity);
            await GeneralAsyncLoad(Configuration.getAddItemToOrderFullURL(), scanItemRequest, ChangeOrderResponse);
        }

        /// <summary>
        /// Applies the change to the local order and bags from LastScanned, then sends a sync
        /// request whose reply ChangeOrderResponse turns into the new active order.
        /// </summary>
        private async void SyncOrderAfterOfflineDetected(int quantity)
        {
            string barcode = AppManager.instance.LastScanned;
            ScannedItem osi = generateOfflineScannedItem(quantity);
            addOrUpdateOfflineItemInActiveOrder(osi, quantity);
            OrderSyncRequest orderSyncRequest = new OrderSyncRequest();
            await GeneralAsyncLoad(Configuration.getSyncOrderFullUrl(), orderSyncRequest, ChangeOrderResponse);
        }

        /// <summary>
        /// Replaces the active order with the server's, copies its lines into the bag rows, updates
        /// Price and points RefreshRow at the changed row. A reply without an order changes
        /// nothing.
        /// </summary>
        protected void ChangeOrderResponse(byte[] byteContent, bool silent)
        {
            IsLoading = true;
            string json = Encoding.UTF8.GetString(byteContent);
            lock (this)
            {
                OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(json);
                SmartOrder order = orderResponse.order;
                if (order != null)
                {
                    AppManager.instance.activeOrder = order;
                    syncOrderWithBags();
                    Price = order.totalPrice.ToString();
                    RefreshRow = Bags.IndexOf(currentScannedItemChange);
                }
            }
            IsLoading = false;
        }


        #endregion

        public void UnsubsribeMessenger()
        {
            // Same guard and token logic as SubscribeMessenger, without subscribing again.
            if (_messenger == null)
                return;

            if (_messenger.CountSubscriptionsFor<AddItemMessage>() != 0)
                _messenger.Unsubscribe<AddItemMessage>(_tokenAdd);

            if (_messenger.CountSubscriptionsFor<DeleteItemMessage>() != 0)
                _messenger.Unsubscribe<DeleteItemMessage>(_tokenDel);
        }

        private void syncOrderWithBags()
        {
            // Copies price, rewards and quantity from the order line with the same item id into
            // each bag, while bags with no such line are reset to zero with empty rewards. It
            // throws when Bags is null, so callers run it only after Bags is set.
            var items = AppManager.instance.activeOrder.items;
            foreach (var bag in Bags)
            {
                if (bag.promotions != null && bag.promotions.Count > 0 && bag.promotions[0] != null && bag.quantity == 0)
                {
                    bag.price = 0;
                    bag.rewards = new List<PriceReductionReward>();
                }
                var scannedItem = items.FirstOrDefault(si => si.item.id.Equals(bag.item.id));
                if (scannedItem != null)
                {
                    bag.price = scannedItem.price;
                    bag.rewards = scannedItem.rewards;
                    bag.quantity = scannedItem.quantity;
                }
                else
                {
                    bag.price = 0;
                    bag.rewards = new List<PriceReductionReward>();
                    bag.quantity = 0;
                }
            }
        }

        public void addQuantityFromSpinner(ScannedItem bag, int quantity)
        {
            // A positive spinner delta adds and a negative one deletes its absolute amount, e.g.
            // -3 calls DeleteItem with 3; zero does nothing.
            if (quantity == 0)
            {
                return;
            }
            currentScannedItemChange = bag;
            if (quantity > 0)
            {
                AddItem(bag.item.barcode, quantity);
            }
            else
            {
                DeleteItem(bag.item.barcode, -quantity);
            }
        }

        protected override void ReleaseOrderFinished()
        {
            // After the base cleanup, the static bag state is emptied so that the next order
            // downloads bags again, and the DidShowRatingScreen attribute is reset to false.
            base.ReleaseOrderFinished();
            bagsToSend.Clear();
            Bags = null;
            AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidShowRatingScreenKey, false);
        }

        private void handleOfflineRequest(object obj)
        {
            // The offline popup appears only on the first failure; later failures just apply the
            // change locally.
            if (!BaseViewModel.isOffline)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new ScanItemsOfflineSmartException(), this);
                BaseViewModel.isOffline = true;
            }
            // The signed quantity comes from the failed request: a scan keeps its quantity, a
            // delete is negated, e.g. deleting 2 gives -2; a delete request without a quantity
            // stops here.
            int quantity = 0;
            if (obj is DeleteItemRequest)
            {
                var deleteItemRequest = obj as DeleteItemRequest;
                if (!deleteItemRequest.quantity.HasValue)
                {
                    return;
                }
                quantity = deleteItemRequest.quantity.Value * -1;
            }
            else if (obj is ScanItemRequest)
            {
                quantity = (obj as ScanItemRequest).quantity;
            }

            ScannedItem osi = generateOfflineScannedItem(quantity);
            // An empty LastScanned skips the local update.
            if (osi.scannedBarcode != "")
            {
                addOrUpdateOfflineItemInActiveOrder(osi, quantity);
            }
        }

        private ScannedItem generateOfflineScannedItem(int quantity)
        {
            // Builds a line for LastScanned: name and barcode are the barcode, the id comes from
            // the matching bag when there is one, and quantity is the signed change.
            string lastScannedBarcode = AppManager.instance.LastScanned;
            var exsistingScannedItem = Bags.FirstOrDefault(si => si.item.barcode == lastScannedBarcode);
            Item item = new Item();
            item.name = lastScannedBarcode;
            item.barcode = lastScannedBarcode;
            if (exsistingScannedItem != null)
            {
                item.id = exsistingScannedItem.item.id;
            }
            ScannedItem osi = new ScannedItem();
            osi.quantity = quantity;
            osi.scannedBarcode = lastScannedBarcode;
            osi.item = item;
            return osi;
        }

        private void addOrUpdateOfflineItemInActiveOrder(ScannedItem osi, int quantity)
        {
            // Adds the signed quantity to the order line with the same barcode, or appends osi
            // itself, whose quantity already equals the change. Then it adjusts the matching bag
            // and removes the order line at zero or below, e.g. a bag at 2 with an offline delete
            // of 1 leaves the order line and the bag at 1.
            var exsistingItem = AppManager.instance.activeOrder.items.FirstOrDefault(i => osi.item.barcode == i.item.barcode);
            if (exsistingItem != null)
            {
                exsistingItem.quantity += quantity;
            }
            else
            {
                AppManager.instance.activeOrder.items.Add(osi);
                exsistingItem = osi;
            }
            var exsistingBag = Bags.FirstOrDefault(i => osi.item.barcode == i.item.barcode);
            // The reference check keeps a bag that is the same object as the order line from being
            // changed twice.
            if (exsistingBag != null && exsistingBag != exsistingItem)
            {
                exsistingBag.quantity += quantity;
            }

            if (exsistingItem.quantity <= 0)
            {
                AppManager.instance.activeOrder.items.Remove(exsistingItem);
            }
            handleQuantityChanged();
        }
        

        #region Errors

        public override void ReportError(SmartException exception)
        {
            // Maps codes to popups: a failed post to the store clears BoxId and returns to
            // GoToCheckout after OK; an unapproved intervention offers approval; an advice note
            // already sent ends the bag step; any other code shows a plain popup, with no call to
            // the base handler.
            if (exception.code == SmartException.PostOrderToStoreExceptionCode)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, (ok) => {
                    AppManager.instance.BoxId = null;
                    ShowViewModel<GoToCheckoutViewModel>();
                });
            }
            else if (exception.code == SmartException.UnapprovedInterventionExcpetionCode)
            {
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((confirm) => {
                    if (confirm)
                    {
                        GoToApproveIntervention();
                    }
                }, exception, this, LanguageUtils.LocalizedString("goToIntervention"));
            }
            else if (exception.code == SmartException.AdviceNoteAlreadySentExceptionCode)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, delegate
                {
                    FinishedWithBags = true;
                });
            }
            else
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
            }
        }

        public override void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            // Network errors on non-general-service URLs are routed by substring: cashier post or
            // bag download go to connectionErrorReported, scan or delete switch to offline
            // handling, and sync shows a timeout only after Done was pressed. All other cases go
            // to the base handler.
            if (exception is NetworkSmartException && !UrlExceptionContainsGeneralServices(url))
            {
                if (url.Contains(Configuration.getPostOrderToCashierEndPoint()) || url.Contains(Configuration.getBagsFullUrl()))
                {
                    connectionErrorReported();
                }
                else if (url.Contains("scan/item") || url.Contains("delete/"))
                {
                    handleOfflineRequest(obj);
                }
                else if (url.Contains("sync"))
                {
                    if (ClickedOnDone)
                    {
                        ClickedOnDone = false;
                        Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(), this);
                    }
                }
                else
                    base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
            }
            else
                base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
        }

        private void connectionErrorReported()
        {
            // With no bags loaded, a timeout popup clears BoxId and returns to GoToCheckout;
            // otherwise OperationCanceled is called and the bag list stays.
            if (Bags == null || Bags.Count == 0)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(), this, delegate {
                    AppManager.instance.BoxId = null;
                    ShowViewModel<GoToCheckoutViewModel>();
                });

            }
            else
            {
                OperationCanceled();
            }
        }
        #endregion

    }
}
