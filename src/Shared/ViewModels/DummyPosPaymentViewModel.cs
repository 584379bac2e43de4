/*
 * Drives the bag step before an order goes to the cashier: it loads a bag list for the store, lets
 * the user change bag quantities, mirrors those changes into AppManager.instance.activeOrder, and
 * finally posts the order to the cashier endpoint. Quantity changes go to the server as scan or
 * delete requests, and each reply replaces the active order, after which syncOrderWithBags copies
 * prices and quantities back onto the Bags rows. When such a request fails on the network,
 * BaseReportError switches to offline mode and applies the change locally, followed by a sync
 * request. The static Bags and bagsToSend collections outlive one instance until
 * ReleaseOrderFinished clears them. FinishedWithBags turning true marks the end of the step.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Cirrious.MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading;
using Cirrious.MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using Cirrious.CrossCore;

namespace Shared
{
    public class DummyPosPaymentViewModel : BaseCheckoutViewModel
    {
        private SmartOrder order;
        /// <summary>
        /// Both tokens are static and shared by every instance, so one instance can unsubscribe
        /// what another subscribed; SubscribeMessenger and UnsubsribeMessenger swap them.
        /// </summary>
        protected static MvxSubscriptionToken _tokenAdd;
        protected static MvxSubscriptionToken _tokenDel;

        /// <summary>
        /// The row being changed; it must be set before an add or delete, since
        /// handleQuantityChanged recomputes its price and ChangeOrderResponse looks up its index in
        /// Bags.
        /// </summary>
        public ScannedItem currentScannedItemChange;
        public bool isPlusTapped;

        /// <summary>
        /// Callers flip this flag to raise a change notification that signals a table refresh; its
        /// true or false value carries no other meaning.
        /// </summary>
        public bool RefreshTable
        {
            get { return _refreshTable; }
            set
            {
                _refreshTable = value;
                RaisePropertyChanged(() => RefreshTable);
            }
        }
        private bool _refreshTable;

        /// <summary>
        /// Index in Bags of the row to redraw, taken from IndexOf, so it is -1 when the row is not
        /// in Bags; it also starts at -1.
        /// </summary>
        public int RefreshRow
        {
            get { return _refreshRow; }
            set
            {
                _refreshRow = value;
                RaisePropertyChanged(() => RefreshRow);
            }
        }
        private int _refreshRow = -1;

        /// <summary>
        /// Set only by SyncOrderToServer, so a failed sync shows a timeout popup only after that
        /// call; BaseReportError clears it when the popup is shown.
        /// </summary>
        private bool ClickedOnDone = false;

        public DummyPosPaymentViewModel()
        {
            PosPaymentComplete = false;
        }

        public override void Start()
        {
            base.Start();
            load();
        }

        private bool _posPaymentScreenComplete;
        public bool PosPaymentComplete
        {

            get { return _posPaymentScreenComplete; }
            set
            {
                _posPaymentScreenComplete = value;
            }
        }

        private bool _finishedWithBags;
        public bool FinishedWithBags
        {
            get { return _finishedWithBags; }
            set
            {
                _finishedWithBags = value;
                RaisePropertyChanged(() => FinishedWithBags);
            }
        }

        /// <summary>
        /// Bag loading runs first, but it is async void, so updateView can run before a bag request
        /// has completed.
        /// </summary>
        private void load()
        {
            GetBagsModels();
            updateView();
        }

        /// <summary>
        /// Runs only when CheckAppUserIsActive passes; the order, price and id are read and all
        /// properties raised together on the main thread.
        /// </summary>
        private void updateView()
        {
            if (CheckAppUserIsActive("PosPaymentViewModel"))
            {
                InvokeOnMainThread(() =>
                {
                    order = AppManager.instance.activeOrder;
                    _price = AppManager.instance.activeOrder.totalPrice;
                    _orderId = order.id.ToString();
                    this.RaiseAllPropertiesChanged();
                });
            }
        }

        private double _price;
        public string Price
        {
            // Shown rounded to two places and formatted with the current culture, e.g. 3.14159
            // becomes "3.14".
            get { return Math.Round(_price, 2).ToString(); }
            set
            {
                // double.Parse uses the current culture, and the parsed value is written into the
                // active order's totalPrice, so the reply handlers that set Price update both at
                // once.
                _price = double.Parse(value);
                AppManager.instance.activeOrder.totalPrice = _price;
                RaisePropertyChanged(() => Price);
            }
        }

        public IMvxCommand PayInApp
        {
            get
            {
                // Each read builds a new command; it navigates only when the settings mark the
                // user as admin and does nothing otherwise.
                return new MvxCommand(() =>
                {
                    var settings = AppManager.instance.settings;
                    if (settings.IsAdmin)
                    {
                        this.ShowViewModel<UserDetailsViewModel>();
                    }
                });
            }
            set
            {
            }
        }

        /// <summary>
        /// Static, so a loaded bag list survives a new instance of this view model; GetBagsModels
        /// reuses it instead of fetching again until ReleaseOrderFinished sets it to null.
        /// </summary>
        private static ObservableCollection<ScannedItem> _bags;

        public ObservableCollection<ScannedItem> Bags
        {
            get { return _bags; }
            set
            {
                _bags = value;
                RaisePropertyChanged(() => Bags);
            }
        }

        /// <summary>
        /// Chooses between ending the step, reusing loaded bags, handing the order to the cashier,
        /// or fetching bags, whose reply is handled by GetAllBagsResponse.
        /// </summary>
        public async void GetBagsModels()
        {
            SmartOrder activeOrder = AppManager.instance.activeOrder;
            OrderStatus orderStatus = activeOrder.status;
            bool DidChooseBagsInApp = false;
            // An order already Pending or Paid ends the step without any request.
            if (orderStatus == OrderStatus.Pending || orderStatus == OrderStatus.Paid)
            {
                FinishedWithBags = true;
                return;
            }
            // With bags already loaded, the rows are refreshed from the current order instead of
            // being fetched again.
            if (Bags != null)
            {
                syncOrderWithBags();
                RefreshTable = !RefreshTable;

                // The cast needs the attribute to hold a bool; when bags were chosen in the app,
                // returning here sends the order straight to the cashier.
                DidChooseBagsInApp = (bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidChooseBagsKey);
                if (DidChooseBagsInApp)
                {
                    sendOrderToCashier();
                }
                return;
            }

            // The localized value decides whether bags are offered at all, and must read as true
            // or false or bool.Parse throws.
            bool hasBags = bool.Parse(LanguageUtils.LocalizedString("hasBags"));

            // Without bags, or for an order that is not Validated, the bag list is skipped and the
            // order goes straight to the cashier.
            if (!hasBags || orderStatus != OrderStatus.Validated)
            {
                sendOrderToCashier();
            }
            else
            {
                await GeneralAsyncLoad(Configuration.getBagsFullUrl(), activeOrder.store.id, GetAllBagsResponse,true);
            }
        }

        /// <summary>
        /// Copies the item's barcode into scannedBarcode on the same instance and returns that
        /// instance, not a copy.
        /// </summary>
        private ScannedItem generateItem(ScannedItem scannedItem)
        {
            scannedItem.scannedBarcode = scannedItem.item.barcode;
            return scannedItem;
        }

        /// <summary>
        /// Runs under lock(this), as do the other reply handlers here, so they do not update order
        /// and bag state at the same time. A null or empty list sends the order straight to the
        /// cashier.
        /// </summary>
        protected void GetAllBagsResponse(byte[] byteContent,bool silent)
        {
            var str = System.Text.Encoding.UTF8.GetString(byteContent);
            lock (this)
            {
                ObservableCollection<ScannedItem> response = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<ScannedItem>>(str);
                if (response != null && response.Count != 0)
                {
                    // Each pending local entry replaces the server row with the same item id and
                    // moves to the front, e.g. server [A, B, C] with a pending C gives [C, A, B],
                    // where C is the local copy.
                    if (bagsToSend.Count > 0)
                    {
                        foreach (ScannedItem si in bagsToSend)
                        {
                            ScannedItem tempSi = response.FirstOrDefault(i => si.item.id.Equals(i.item.id));
                            if (tempSi != null)
                            {
                                response.Remove(tempSi);
                                response.Insert(0, si);
                            }
                        }
                    }

                    Bags = response;

                    syncOrderWithBags();

                    RefreshTable = !RefreshTable;
                    return;
                }
                else
                {
                    sendOrderToCashier();
                }
            }
        }

        /// <summary>
        /// Marks that the user asked to finish; offline, a sync request goes first and
        /// SyncOrderResponse then hands the order on, otherwise the order goes to the cashier at
        /// once.
        /// </summary>
        public async void SyncOrderToServer()
        {     
            ClickedOnDone = true;
            if(isOffline)
            {
                var request = new OrderSyncRequest();
                await GeneralAsyncLoad(Configuration.getSyncOrderFullUrl(), request, SyncOrderResponse);
            }
            else
            {
                sendOrderToCashier();
            }
        }

        /// <summary>
        /// Replaces the active order and price when the reply holds an order, empties bagsToSend
        /// whether or not it does, then hands the order to the cashier.
        /// </summary>
        protected async void SyncOrderResponse(byte[] byteContent,bool silent)
        {
            IsLoading = true;
            var str = System.Text.Encoding.UTF8.GetString(byteContent);
            lock (this)
            {
                OrderResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderResponse>(str);
                SmartOrder order = response.order;
                if (order != null)
                {
                    AppManager.instance.activeOrder = order;
                    Price = order.totalPrice.ToString();
                }

            }
            bagsToSend = new ObservableCollection<ScannedItem>();
            IsLoading = false;
            // The hand-off runs on a worker thread after a 30 ms pause, once IsLoading is already
            // false.
            await Task.Run(() =>
            {
                Thread.Sleep(30);
                sendOrderToCashier();
            });
        }

        /// <summary>
        /// Checks run in this order: intervention approval is gathered, a Pending or Paid order
        /// ends the step, and only then is the order posted.
        /// </summary>
        private async void sendOrderToCashier()
        {
            SmartOrder activeOrder = AppManager.instance.activeOrder;
            OrderStatus orderStatus = activeOrder.status;
            bool interventionApproved = true;
            // Ends true only if every result is approved; once one is false, later results are not
            // read, and an empty list leaves it true.
            foreach (AbstractInterventionResult intRes in activeOrder.interventionResults)
            {
                if(interventionApproved)
                    interventionApproved = intRes.approved;
            }
                

            if (orderStatus == OrderStatus.Pending || orderStatus == OrderStatus.Paid)
            {
                FinishedWithBags = true;
                return;
            }

            // With every intervention approved the order is posted by id; otherwise the step ends
            // here and nothing is posted.
            if (interventionApproved)
                await GeneralAsyncLoad(Configuration.getPostOrderToCashierEndPoint(), AppManager.instance.activeOrder.id, ProcessOrderResponse);
            else
                FinishedWithBags = true;

        }

        /// <summary>
        /// The reply body is not read; a successful reply marks the order Pending locally, which
        /// makes GetBagsModels and sendOrderToCashier stop early from then on.
        /// </summary>
        protected void ProcessOrderResponse(byte[] byteContent,bool silent)
        {
            AppManager.instance.activeOrder.status = OrderStatus.Pending;
            FinishedWithBags = true;
        }

        /// <summary>
        /// Does nothing without a messenger; before each new subscription, the token stored by an
        /// earlier call is unsubscribed when subscriptions for that message type exist.
        /// </summary>
        public override void SubscribeMessenger()
        {
            if (_messenger == null)
                return;
            if (_messenger.CountSubscriptionsFor<AddItemMessage>() > 0)
            {
                _messenger.Unsubscribe<AddItemMessage>(_tokenAdd);
            }
            // Messages run AddItemCommand, so the quantity limit check applies to them as well.
            _tokenAdd = _messenger.Subscribe<AddItemMessage>(message => AddItemCommand.Execute(message.scannedItem));
            if (_messenger.CountSubscriptionsFor<DeleteItemMessage>() > 0)
            {
                _messenger.Unsubscribe<DeleteItemMessage>(_tokenDel);
            }
            _tokenDel = _messenger.Subscribe<DeleteItemMessage>(message => DeleteItemCommand.Execute(message.scannedItem));
        }

        protected MvxCommand<ScannedItem> _addItemCommand;
        public ICommand AddItemCommand
        {
            get
            {
                // Created once and cached. The limit check is equality only, e.g. with
                // limitedSpinnerQuantity 10 a row at exactly 10 is refused with
                // QuantityLimitSmartException; otherwise one unit is added by barcode.
                _addItemCommand = _addItemCommand ?? new MvxCommand<ScannedItem>((scannedItem) =>
                                                                                  {
                                                                                      int limitedQuantity = int.Parse(LanguageUtils.LocalizedString("limitedSpinnerQuantity"));
                                                                                      if (scannedItem.quantity == limitedQuantity)
                                                                                      {
                                                                                          ReportError(new QuantityLimitSmartException());
                                                                                          return;
                                                                                      }
                                                                                      isPlusTapped = true;
                                                                                      currentScannedItemChange = scannedItem;
                                                                                      AddItem(scannedItem.item.barcode);
                                                                                  });
                return _addItemCommand;
            }
            set { }
        }

        /// <summary>
        /// Per-item quantity changes kept as copies separate from the Bags rows; static like Bags,
        /// reset by SyncOrderResponse and ReleaseOrderFinished, and placed first in a freshly
        /// loaded bag list.
        /// </summary>
        private static ObservableCollection<ScannedItem> bagsToSend = new ObservableCollection<ScannedItem>();

        /// <summary>
        /// Applies a local increase per item id to the row, bagsToSend and the active order. In the
        /// order only: bagsToSend gets a copy holding just the delta and the order line rises, e.g.
        /// order 2, add 1 gives an entry of 1 and an order line of 3. In both lists, both rise. An
        /// item only in bagsToSend changes neither list.
        /// </summary>
        private void addItemInClient(ScannedItem scannedItem, int quantity = 1)
        {
            scannedItem.quantity += quantity;
            ScannedItem scannedItemInBagsList = bagsToSend.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            ScannedItem scannedItemInOrderList = AppManager.instance.activeOrder.items.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            if (scannedItemInBagsList == null && scannedItemInOrderList == null)
            {
                // For an item in neither list, both copies carry the row's quantity after the
                // increase, not only the delta.
                ScannedItem siToSend = new ScannedItem(scannedItem);
                bagsToSend.Add(siToSend);

                ScannedItem siToOrder = new ScannedItem(scannedItem);
                AppManager.instance.activeOrder.items.Add(siToOrder);
            }
            else if (scannedItemInBagsList == null && scannedItemInOrderList != null)
            {
                ScannedItem siToSend = new ScannedItem(scannedItem);
                siToSend.quantity = quantity;
                bagsToSend.Add(siToSend);
                scannedItemInOrderList.quantity += quantity;
            }
            else if (scannedItemInBagsList != null && scannedItemInOrderList != null)
            {
                scannedItemInBagsList.quantity += quantity;
                scannedItemInOrderList.quantity += quantity;
            }
            handleQuantityChanged();
        }

        protected MvxCommand<ScannedItem> _deleteItemCommand;
        public ICommand DeleteItemCommand
        {
            get
            {
                // Created once and cached; rows at zero or below are ignored, so no delete is sent
                // for an empty row.
                _deleteItemCommand = _deleteItemCommand ?? new MvxCommand<ScannedItem>((scannedItem) =>
                {                        
                    if (scannedItem.quantity <= 0)
                        return;
                    isPlusTapped = false;
                    currentScannedItemChange = scannedItem;
                    DeleteItem(scannedItem.item.barcode);
                });
                return _deleteItemCommand;
            }
            set { }
        }

        /// <summary>
        /// Mirror of addItemInClient with a negative delta: an item only in the order gets a
        /// bagsToSend entry of -quantity, e.g. order 3, delete 1 gives an entry of -1 and an order
        /// line of 2. An item in neither list changes only the row.
        /// </summary>
        private void deleteItemInClient(ScannedItem scannedItem, int quantity = 1)
        {      
            scannedItem.quantity -= quantity;
            ScannedItem scannedItemInBagsList = bagsToSend.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            ScannedItem scannedItemInOrderList = AppManager.instance.activeOrder.items.FirstOrDefault(i => scannedItem.item.id.Equals(i.item.id));
            if (scannedItemInBagsList == null && scannedItemInOrderList != null)
            {
                ScannedItem siToSend = new ScannedItem(scannedItem);
                siToSend.quantity = -quantity;
                bagsToSend.Add(siToSend);
                scannedItemInOrderList.quantity -= quantity;
            }
            else if (scannedItemInBagsList != null && scannedItemInOrderList != null)
            {
                scannedItemInBagsList.quantity -= quantity;
                scannedItemInOrderList.quantity -= quantity;
            }

            // Lines are dropped only at exactly zero; a line below zero stays in its list.
            if (scannedItemInOrderList != null && scannedItemInOrderList.quantity == 0)
            {
                AppManager.instance.activeOrder.items.Remove(scannedItemInOrderList);
            }

            if (scannedItemInBagsList != null && scannedItemInBagsList.quantity == 0)
            {
                bagsToSend.Remove(scannedItemInBagsList);
            }
            handleQuantityChanged();
        }

        /// <summary>
        /// Needs currentScannedItemChange and Bags to be set. Price is unit price times quantity,
        /// e.g. 0.5 × 3 = 1.5; RefreshRow becomes -1 when the row is not in Bags.
        /// </summary>
        private void handleQuantityChanged()
        {
            currentScannedItemChange.price = currentScannedItemChange.unitPrice * currentScannedItemChange.quantity;
            RefreshRow = Bags.IndexOf(currentScannedItemChange);
        }

        /// <summary>
        /// LastScanned is stored first because the offline path rebuilds the item from it. Offline,
        /// the change is applied locally with a negative quantity; online, a delete request is sent
        /// and ChangeOrderResponse applies the reply.
        /// </summary>
        public async void DeleteItem(string barcode, int quantity = 1)
        {
            AppManager.instance.LastScanned = barcode;
            isPlusTapped = false;
            if (isOffline)
            {
                SyncOrderAfterOfflineDetected(-quantity);
            }
            else
            {
                var request = new DeleteItemRequest(barcode, quantity);
                await GeneralAsyncLoad(Configuration.deleteLineFullURL(), request, ChangeOrderResponse);
            }
        }

        /// <summary>
        /// Same flow as DeleteItem, with a positive quantity and an add request.
        /// </summary>
        public async void AddItem(String barcode, int quantity = 1)
        {
            AppManager.instance.LastScanned = barcode;
            isPlusTapped = true;
            if (isOffline)
            {
                SyncOrderAfterOfflineDetected(quantity);
            }
            else
            {
                var request = new ScanItemRequest(barcode, quantity);
                await GeneralAsyncLoad(Configuration.getAddItemToOrderFullURL(), request, ChangeOrderResponse);
            }
        }

        /// <summary>
        /// Applies the change to the local order and bag row first, then asks the server to sync;
        /// the reply goes through ChangeOrderResponse like an online add or delete.
        /// </summary>
        private async void SyncOrderAfterOfflineDetected(int quantity)
        {
            string barcode = AppManager.instance.LastScanned;
            ScannedItem osi = generateOfflineScannedItem(quantity);
            addOrUpdateOfflineItemInActiveOrder(osi, quantity);
            var request = new OrderSyncRequest();
            await GeneralAsyncLoad(Configuration.getSyncOrderFullUrl(), request, ChangeOrderResponse);
        }

        /// <summary>
        /// A reply without an order changes nothing but still clears IsLoading. The new order is
        /// stored before Price is set, because the Price setter writes the total into
        /// AppManager.instance.activeOrder.
        /// </summary>
        protected void ChangeOrderResponse(byte[] byteContent,bool silent)
        {
            IsLoading = true;
            var str = System.Text.Encoding.UTF8.GetString(byteContent);
            lock (this)
            {
                OrderResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderResponse>(str);
                SmartOrder order = response.order;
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

        /// <summary>
        /// Removes the stored static tokens; does nothing when no messenger is set.
        /// </summary>
        public void UnsubsribeMessenger()
        {
            if (_messenger == null)
                return;
            if (_messenger.CountSubscriptionsFor<AddItemMessage>() > 0)
            {
                _messenger.Unsubscribe<AddItemMessage>(_tokenAdd);
            }
            if (_messenger.CountSubscriptionsFor<DeleteItemMessage>() > 0)
            {
                _messenger.Unsubscribe<DeleteItemMessage>(_tokenDel);
            }
        }

        /// <summary>
        /// Bags must not be null. Order lines are matched to rows by item id, and price, rewards
        /// and quantity are copied, e.g. an order line of 2 at 1.0 makes that row show 2 and 1.0; a
        /// row with no order line is reset to 0 with no rewards.
        /// </summary>
        private void syncOrderWithBags()
        {
            var orderItems = AppManager.instance.activeOrder.items;
            foreach (ScannedItem bag in Bags)
            {
                if(bag.promotions != null && bag.promotions.Count() > 0 && bag.promotions.ElementAtOrDefault(0) != null && bag.quantity == 0)
                {
                    bag.price = 0;
                    bag.rewards = new List<PriceReductionReward>();
                }

                ScannedItem si = orderItems.FirstOrDefault(si_ => si_.item.id.Equals(bag.item.id));
                if (si != null)
                {
                    bag.price    = si.price;
                    bag.rewards  = si.rewards;
                    bag.quantity = si.quantity;                   
                }
                else
                {
                    bag.price = 0;
                    bag.rewards = new List<PriceReductionReward>();
                    bag.quantity = 0;
                }
            }
        }

        /// <summary>
        /// Zero is ignored; positive values add and negative values delete the absolute amount,
        /// e.g. -3 calls DeleteItem with 3.
        /// </summary>
        public void addQuantityFromSpinner(ScannedItem bag, int quantity)
        {
            if (quantity == 0)
                return;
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

        /// <summary>
        /// Resets the shared static state so the next order fetches a fresh bag list in
        /// GetBagsModels and starts with no pending bag changes.
        /// </summary>
        protected override void ReleaseOrderFinished()
        {
            base.ReleaseOrderFinished();
            bagsToSend.Clear();
            Bags = null;
            AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidShowRatingScreenKey, false);
        }

        /// <summary>
        /// Called when a scan or delete request fails on the network. The first failure shows the
        /// offline popup and sets isOffline, so later changes take the offline path directly in
        /// AddItem and DeleteItem.
        /// </summary>
        private void handleOfflineRequest(Object obj)
        {
            if (!isOffline)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new ScanItemsOfflineSmartException(), this);
                isOffline = true;
            }
            int quantity = 0;
            ScannedItem osi;

            if (obj is DeleteItemRequest)
            {
                DeleteItemRequest deleteItemReq = obj as DeleteItemRequest;
                // A delete request without a quantity is dropped, and nothing is applied locally.
                if (!deleteItemReq.quantity.HasValue)
                    return;
                // Deletes become negative, e.g. 2 becomes -2; any other request type leaves the
                // quantity at 0.
                quantity = (obj as DeleteItemRequest).quantity.Value * -1;
            }
            else if (obj is ScanItemRequest)
            {
                quantity = (obj as ScanItemRequest).quantity;
            }

            osi = generateOfflineScannedItem(quantity);

            // Nothing is applied when LastScanned was empty.
            if (osi.scannedBarcode != "")
            {
                addOrUpdateOfflineItemInActiveOrder(osi, quantity);
            }
        }

        /// <summary>
        /// Builds a local order line from LastScanned, used as both name and barcode; the id comes
        /// from the bag row with that barcode, so syncOrderWithBags can match it by id. With no
        /// matching bag, the id keeps its default.
        /// </summary>
        private ScannedItem generateOfflineScannedItem(int quantity)
        {
            string lastScannedBarcode = AppManager.instance.LastScanned;

            ScannedItem bagSi = Bags.FirstOrDefault(si => si.item.barcode == lastScannedBarcode);

            Item item = new Item();
            item.name = lastScannedBarcode;
            item.barcode = lastScannedBarcode;
            if (bagSi != null)
            {
                item.id = bagSi.item.id;
            }

            ScannedItem osi = new ScannedItem();
            osi.quantity = quantity;
            osi.scannedBarcode = lastScannedBarcode;
            osi.item = item;
            return osi;
        }

        /// <summary>
        /// Order lines and bag rows are matched by barcode here, not by item id.
        /// </summary>
        private void addOrUpdateOfflineItemInActiveOrder(ScannedItem osi, int quantity)
        {
            ScannedItem siOrder = AppManager.instance.activeOrder.items.FirstOrDefault(i => osi.item.barcode == i.item.barcode);
            if (siOrder != null)
            {
                siOrder.quantity += quantity;
            }
            else
            {
                AppManager.instance.activeOrder.items.Add(osi);
                siOrder = osi;
            }

            ScannedItem siBag = Bags.FirstOrDefault(i => osi.item.barcode == i.item.barcode);
            // When the order line and the bag row are the same object, it has already been raised,
            // and raising it again would count the change twice.
            if (siBag != null && !Object.ReferenceEquals(siBag, siOrder))
            {
                siBag.quantity += quantity;
            }
            // A line at zero or below is removed, e.g. deleting 1 offline with no existing line
            // adds a -1 line and removes it at once.
            if (siOrder.quantity <= 0)
            {
                AppManager.instance.activeOrder.items.Remove(siOrder);
            }

            handleQuantityChanged();
        }

        /// <summary>
        /// A failed post to the store clears BoxId and returns to GoToCheckoutViewModel, an
        /// unapproved intervention offers to open the approval, and an advice note already sent
        /// ends the step; any other code shows a plain popup.
        /// </summary>
        public override void ReportError(SmartException exception)
        {
            if (exception.code == SmartException.PostOrderToStoreExceptionCode)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, (obj) =>
                {
                    AppManager.instance.BoxId = null;
                    this.ShowViewModel<GoToCheckoutViewModel>();
                });
            }
            else if(exception.code == SmartException.UnapprovedInterventionExcpetionCode)
            {                
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((confirm) =>
                {
                    if (confirm)
                        GoToApproveIntervention();
                }, exception,this,LanguageUtils.LocalizedString("goToIntervention"));
            }
            else if (exception.code == SmartException.AdviceNoteAlreadySentExceptionCode)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, (obj) =>
                {
                    FinishedWithBags = true;                    
                });
            }
            else
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
            }
        }

        /// <summary>
        /// Network errors are routed by URL, except on general-service URLs, which go to the base
        /// handler like every other error.
        /// </summary>
        public override void BaseReportError(SmartException exception,String url,Object obj,Action<byte[],bool> responseStreamHandler, bool silent = false)
        {
            if(exception is NetworkSmartException && !UrlExceptionContainsGeneralServices(url))
            {
                // Checked first: a failed cashier post or bag fetch goes to
                // connectionErrorReported. Scan or delete failures switch to offline handling, and
                // a failed sync shows a timeout only when the user had asked to finish; otherwise
                // it is ignored.
                if (url.Contains(Configuration.getPostOrderToCashierEndPoint()) || url.Contains(Configuration.getBagsFullUrl()))
                {
                    connectionErrorReported();
                }
                else if (url.Contains("scan/item") || url.Contains("delete/"))
                {      
                    handleOfflineRequest(obj);
                }
                else if(url.Contains("sync"))
                {
                    if(ClickedOnDone)
                    {
                        ClickedOnDone = false;
                        Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(),this);
                    }
                }
                else
                {
                    base.BaseReportError(exception,url,obj,responseStreamHandler, silent);
                }
            }
            else
            {                
                base.BaseReportError(exception,url,obj,responseStreamHandler, silent);
            }
        }


        /// <summary>
        /// With no bags loaded, a timeout popup is shown and the user is sent back to
        /// GoToCheckoutViewModel; with bags loaded, OperationCanceled is called instead.
        /// </summary>
        private void connectionErrorReported()
        {
            if (Bags == null || Bags.Count == 0)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(), this, (obj) =>
                {
                    AppManager.instance.BoxId = null;
                    this.ShowViewModel<GoToCheckoutViewModel>();
                });
            }
            else
            {
                OperationCanceled();
            }
        }
      
    }
}
