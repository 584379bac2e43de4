/*
 * Keeps a scan-and-order screen in step with the order held in AppManager.instance. Scans and
 * deletions arrive as messenger messages or commands, become AddItem or DeleteItem, and are posted
 * through GeneralAsyncLoad; replies pass through ProcessOrderResponse into updateView, which
 * copies totals, rewards and the reversed item list into bound properties. A network failure
 * switches to offline mode, where changes are applied to the local order and then sent as an order
 * sync request. A basket calculation reply replaces the order unless an order response arrived
 * after the calculation started.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using com.mivalin.devices.api;
using Cirrious.CrossCore;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text;
using Shared.MivaLin.Model;
using Acr.UserDialogs;
using System.Threading;

namespace Shared
{
	public class MainViewModel : MenuViewModel
	{
		/// <summary>
		/// Static, so a later instance can unsubscribe the handler whose token an earlier instance
		/// stored.
		/// </summary>
		protected static MvxSubscriptionToken _tokenAdd;
		protected static MvxSubscriptionToken _tokenDel;

		protected ObservableCollection<ScannedItem> _scannedItems = new ObservableCollection<ScannedItem> ();
		protected ObservableCollection<PriceReductionReward> _rewards = new ObservableCollection<PriceReductionReward> ();
		/// <summary>
		/// AddItem sets this to true for a box QR scan and to false for any other scan that passes
		/// the coupon check.
		/// </summary>
		public bool didScanWaveBarcode { get; private set; }

		/// <summary>
		/// OperationCanceled sets this before it fetches the order status, and ProcessOrderResponse
		/// clears it. A second cancel while it is set goes to the base handling instead.
		/// </summary>
		protected bool gettingStatus;
		public bool noItems;

		/// <summary>
		/// Set when checkout or a box QR scan happens offline. The offline continuation handlers
		/// poll until it is false before they navigate, and CallBasketCalculation does nothing
		/// while it is set.
		/// </summary>
		public bool didClickedOnCheckout = false;

		/// <summary>
		/// ProcessOrderResponse sets this and CallBasketCalculation clears it. A basket calculation
		/// reply that arrives while it is set is dropped, so an older calculation cannot overwrite
		/// a newer order.
		/// </summary>
		private bool orderChanged = false;

		public bool ShouldPerformBasketCalculation { get; set; }

		/// <summary>
		/// Starts true so that the first CallBasketCalculation can run. It stays false while a
		/// calculation is pending.
		/// </summary>
		public bool FinishedBasketCalculation { get; set; } = true;

		public bool LastActionWasOffline;

		public MainViewModel ()
		{
		}

		public override int Count {
			get {
				return base.Count;
			}
			set {
				base.Count = value;
			}
		}

		public override void SubscribeMessenger ()
		{
			if (_messenger == null)
				return;

			// Dropping the stored token before subscribing again keeps repeated calls from
			// stacking duplicate handlers. A duplicate handler would add or delete an item twice
			// per message.
			if (_messenger.CountSubscriptionsFor<AddItemMessage> () != 0)
				_messenger.Unsubscribe<AddItemMessage> (_tokenAdd);
			_tokenAdd = _messenger.Subscribe<AddItemMessage> (message => {
				AddItemCommand.Execute (message.scannedItem);
			});

			if (_messenger.CountSubscriptionsFor<DeleteItemMessage> () != 0)
				_messenger.Unsubscribe<DeleteItemMessage> (_tokenDel);
			_tokenDel = _messenger.Subscribe<DeleteItemMessage> (message => {
				DeleteItemCommand.Execute (message.scannedItem);
			});

		}


		public override void Start ()
		{
			// Both values live only in the static AppManager singleton. If either is missing, the
			// screen cannot render, so the app restarts from the splash screen.
			if (AppManager.instance.appUser != null && AppManager.instance.activeOrder != null) {
				updateView ();
			} else {
				Mvx.Trace ("FATAL ERROR 276 (static vars are gone!) - RECOVERING BY RELOADING FROM SPLASH");
				ShowViewModel<SplashScreenViewModel> ();
			}

			//reset box ID if any
			AppManager.instance.BoxId = null;

			base.Start ();
		}

		public void updateView ()
		{
			// The backing fields are written directly, without per-property notifications.
			// updateScannedOrderItems ends with RaiseAllPropertiesChanged, which refreshes them
			// all at once.
			if (CheckAppUserIsActive ("MainViewModel"))
				InvokeOnMainThread (() => {
					_price = AppManager.instance.activeOrder.totalPrice;
					_totalGrossPrice = AppManager.instance.activeOrder.totalGrossPrice;
					_orderId = AppManager.instance.activeOrder.id.ToString();
					_count = AppManager.instance.activeOrder.totalItems;


					// Reset on every update. When rewards is null, the count stays 0 and
					// _reductedPrice keeps whatever value it had before.
					_countRewards = 0;
				
					// Handle which items got discount than which does not 
					if (AppManager.instance.activeOrder.rewards != null) {
						_reductedPrice = 0;
						foreach (PriceReductionReward p in AppManager.instance.activeOrder.rewards) {
							double tempCurrentReducedPrice = p.reductionPrice;

							if (tempCurrentReducedPrice > 0) {
								_countRewards++;
							}

							_reductedPrice += tempCurrentReducedPrice;
						}

						// Every reduction is summed, but only positive ones are counted. The sum
						// is negated to show as a discount and rounded to two places. Example: 1.0
						// and 0.333 give -1.333, which becomes -1.33.
						_reductedPrice *= -1;

						if (_reductedPrice != 0) {
							_reductedPrice = Math.Round (_reductedPrice, 2);
						}
					}

					updateScannedOrderItems ();
				});
		}

		private void updateScannedOrderItems() {
			// HandleNewList compares the new items against the current ScannedItems, so it must
			// run before ScannedItems is replaced.
			List<ScannedItem> activeItems = HandleNewList ();
			ScannedItems = new ObservableCollection<ScannedItem> (activeItems);

			if (AppManager.instance.activeOrder.rewards != null) {
				Rewards = new ObservableCollection<PriceReductionReward> (AppManager.instance.activeOrder.rewards);
			} else {
				Rewards = new ObservableCollection<PriceReductionReward> ();
			}

			RaiseAllPropertiesChanged ();
		}

		/// <summary>
		/// Copies and reverses the order's items and writes each item's new index into pos. The
		/// list copy is shallow, so pos lands on the order's own item objects. LastScannedId is
		/// then chosen from this list. If the list grew, it takes the item at index 0. If the size
		/// is unchanged, it takes the first index whose quantity differs from the old item at the
		/// same index. If the list shrank, it is left unchanged. Example: 3 old items and 4 new
		/// ones pick the id at index 0.
		/// </summary>
		private List<ScannedItem> HandleNewList() {
			List<ScannedItem> myItems = new List<ScannedItem> (AppManager.instance.activeOrder.items);
			myItems.Reverse ();
			bool found = false;
			for (int i = 0 ; i < myItems.Count; i++) {
				ScannedItem currentItem = myItems [i];
				currentItem.pos = i;

				if (ScannedItems.Count < myItems.Count) {
					if (!found) {
						AppManager.instance.LastScannedId = myItems[i].item.id;
						found = true;
						continue;
					}
				}
				if (ScannedItems.Count == myItems.Count && !found) {
					ScannedItem oldItem = ScannedItems [i];
					if (oldItem.quantity != currentItem.quantity) {
						AppManager.instance.LastScannedId = currentItem.item.id;
						found = true;
					}
				}
			}
			return myItems;
		}

		#region commands
		public ICommand DeleteItemCommand {
			get {
				// Created once and cached. It resends the row's scanned barcode as an unspecified
				// type, so DeleteItem removes one unit.
				_deleteItemCommand = _deleteItemCommand ?? new MvxCommand<ScannedItem> ((scannedItem) => {
					SmartBarcode sb = new SmartBarcode ();
					sb.Data = scannedItem.scannedBarcode;
					sb.BarcodeType = BarcodeType.UNSPECIFIED;
					DeleteItem (sb);
				});

				return _deleteItemCommand;
			}
		}


		public ICommand AddItemCommand {
			get {
				// Created once and cached. It re-adds one more unit of the row's scanned barcode
				// through AddItem.
				_addItemCommand = _addItemCommand ?? new MvxCommand<ScannedItem> ((scannedItem) => {
					SmartBarcode sb = new SmartBarcode ();
					sb.Data = scannedItem.scannedBarcode;
					sb.BarcodeType = BarcodeType.UNSPECIFIED;
					AddItem (sb);
				});

				return _addItemCommand;
			}
		}

		#endregion

		#region variables
		protected MvxCommand< ScannedItem> _deleteItemCommand;
		protected MvxCommand< ScannedItem> _addItemCommand;

		public ObservableCollection<ScannedItem> ScannedItems {
			get {
				return _scannedItems;
			}
			set {
				_scannedItems = value;
				RaisePropertyChanged (() => ScannedItems);
			}
		}

		public ObservableCollection<PriceReductionReward> Rewards {
			get {
				return _rewards;
			}
			set {
				_rewards = value;
				RaisePropertyChanged (() => Rewards);
			}
		}

		protected int _countRewards;

		public int CountRewards {
			get {
				return _countRewards;
			}
			set {
				_countRewards = value;
				RaisePropertyChanged (() => CountRewards);
			}
		}

		protected double _reductedPrice;

		/// <summary>
		/// The getter is not rounded here because updateView already rounds non-zero values. The
		/// setter uses Double.Parse, which follows the current culture and throws on text it cannot
		/// parse.
		/// </summary>
		public string ReductedPrice {
			get {
				return "" + _reductedPrice;
			}
			set {
				_reductedPrice = Double.Parse (value);
				RaisePropertyChanged (() => ReductedPrice);
			}
		}

		protected double _price;

		/// <summary>
		/// The getter rounds to two places, so 12.3456 is shown as 12.35. The string form follows
		/// the current culture.
		/// </summary>
		public string Price {
			get {
				return "" + Math.Round (_price, 2);
			}
			set {
				_price = Double.Parse (value);
				RaisePropertyChanged (() => Price);
			}
		}

		protected double _totalGrossPrice;

		public string TotalGrossPrice {
			get {
				return "" + Math.Round (_totalGrossPrice, 2);
			}
			set {
				_totalGrossPrice = Double.Parse (value);
				RaisePropertyChanged (() => TotalGrossPrice);
			}
		}

		/// <summary>
		/// Builds a new command on each get. It only navigates for admins or operators whose order
		/// has at least one item, and it passes the cameFromMainViewModel flag.
		/// </summary>
		public IMvxCommand GoAdminOrderView {
			get {
				return new MvxCommand (() => {

					Settings settings = AppManager.instance.settings;
					bool hasCountArticle = Count > 0; 
					bool adminLevel = settings.IsAdmin || settings.IsOperator;

					if (adminLevel && hasCountArticle ) {


						Dictionary<string, string> parameters = new Dictionary<string, string> ();
						parameters.Add ("cameFromMainViewModel", "true");
						ShowViewModel<AdminOrderViewModel> (parameters);
					} 
				});
			}
		}

		public IMvxCommand RowSelected {
			get {
				return new MvxCommand (GoSelectedRow);
			}
		}

		protected void GoSelectedRow() {
			Console.WriteLine ("WTF");
		}

		/// <summary>
		/// Replaces the cached command with a new one on each get.
		/// </summary>
		public IMvxCommand GoMulti {
			get {
				_multiItem = new MvxCommand (MultiItem);
				return _multiItem;
			}
		}

		protected IMvxCommand _multiItem;

		/// <summary>
		/// Adds one more unit of the last scanned barcode. It does nothing before the first scan.
		/// </summary>
		protected void MultiItem() {
			if (AppManager.instance.LastScanned != null) {
				SmartBarcode sb = new SmartBarcode ();
				sb.Data = AppManager.instance.LastScanned;
				sb.BarcodeType = BarcodeType.UNSPECIFIED;
				AddItem (sb);
			}
		}

		/// <summary>
		/// An empty order shows a popup and sets noItems. When offline, the order is synced first
		/// and CheckoutProcessOrderResponse navigates afterwards.
		/// </summary>
		public void GoToCheckout(){

			if(_scannedItems.Count == 0){
				Mvx.Resolve<ISmartPopup> ().PopupDisplayer (new NoItemsInOrderSmartException (), this);
				noItems = true;
				return;
			}

			if (isOffline) {
				didClickedOnCheckout = true;
				GoToOfflineCheckout ();
				return;
			}

			noItems = false;
			ShowViewModel<GoToCheckoutViewModel> ();

		}

		/// <summary>
		/// Sends the row's full quantity, so the whole line goes in one request.
		/// </summary>
		public void deleteItemRow(ScannedItem scannedItem){
			SmartBarcode sb = new SmartBarcode ();
			sb.Data = scannedItem.scannedBarcode;
			sb.BarcodeType = BarcodeType.UNSPECIFIED;
			DeleteItem (sb, scannedItem.quantity);
		}

		/// <summary>
		/// The checks run in a fixed order: coupon prefix, then box QR, then a regular scan. Online
		/// regular scans post a ScanItemRequest to the admin or the normal URL. A failure goes
		/// through BaseReportError, which for network errors applies the scan offline.
		/// </summary>
		public async void AddItem(SmartBarcode barcode, int quantity = 1) {
			string scanned = barcode.Data;
            // A scan with this prefix is refused with a coupon popup, and nothing is stored.
            if(scanned.StartsWith("9901"))
            {
				Mvx.Resolve<ISmartPopup>().PopupDisplayer(new CouponIsScannedSmartException(), this);
				return;
            }
			// scan wave QR
			if (this.isWaveQR(scanned))
			{
				didScanWaveBarcode = true;
				if (_scannedItems.Count == 0) {
					Mvx.Resolve<ISmartPopup>().PopupDisplayer(new NoItemsInOrderSmartException(), this);
					noItems = true;
					return;
				}
				// Stored for the cart verification flow. When offline, the order is synced first
				// and ValidationProcessOrderResponse opens VerifyCartViewModel.
				AppManager.instance.BoxId = scanned;
				if(isOffline)
				{
					didClickedOnCheckout = true;
					SyncOrderAfterOfflineDetected(ValidationProcessOrderResponse);
					return;
				}
				noItems = false;
				ShowViewModel<VerifyCartViewModel>();
				return;
			}
			else
			{
				didScanWaveBarcode = false;
				// Stored before the offline branch because generateOfflineScannedItem builds the
				// offline line from LastScanned.
				AppManager.instance.LastScanned = scanned;
				if(isOffline) {
					SyncOrderAfterOfflineDetected(quantity);
					return;
				}

				string url = "";

				Settings settings = AppManager.instance.settings;
				if (settings.IsAdmin || settings.IsOperator) {
					url = Configuration.getAddItemToOrderFullURLAdmin ();
				} else {
					url = Configuration.getAddItemToOrderFullURL();
				}
				ScanItemRequest sir = new ScanItemRequest (scanned,quantity);
				await GeneralAsyncLoad (url, sir, ProcessOrderResponse, false,ScanErrorResponse);
			}

		}

		protected bool isWaveQR(string barcode)
		{
			// Matches 16 characters that start and end with "211". Example: "2110000000000211"
			// matches, but "211211" fails on length.
			return barcode.StartsWith("211") && barcode.EndsWith("211") && (barcode.Length == 16);
		}

		/// <summary>
		/// LastScanned becomes the deleted barcode so that an offline line is built for it. Offline
		/// deletes apply the quantity negated.
		/// </summary>
		public async void DeleteItem(SmartBarcode barcode, int quantity = 1) {
			AppManager.instance.LastScanned = barcode.Data;
			if (isOffline) {
				SyncOrderAfterOfflineDetected (-quantity);
				return;
			}
			DeleteItemRequest dir = new DeleteItemRequest (barcode.Data,quantity);
			await GeneralAsyncLoad (Configuration.deleteLineFullURL(), dir, DeleteItemProcessOrderResponse, false,ScanErrorResponse);
		}

		/// <summary>
		/// Applies the change locally, drops lines at zero or below, and then posts a sync.
		/// Example: -2 on a line holding 2 leaves 0, so the line is removed before syncing.
		/// </summary>
		private async void SyncOrderAfterOfflineDetected(int quantity) {
			string lastScanned = AppManager.instance.LastScanned;
			OfflineScannedItem osi = generateOfflineScannedItem (quantity);
			addOrUpdateOfflineItemInActiveOrder(osi, quantity);
			removeItemFromActiveOrderListIfNeccessary ();
			await SyncOrderAfterOfflineDetected (SyncOrderResponse);
		}

		private async Task SyncOrderAfterOfflineDetected(Action<byte[], bool> responseStreamHandler) {
			OrderSyncRequest osr = new OrderSyncRequest ();
			await GeneralAsyncLoad (Configuration.getSyncOrderFullUrl(), osr, responseStreamHandler, false,ScanErrorResponse);
		}

		private async Task GetOrderStatus() {
			// Silent and without an error handler. It only refreshes the order after a cancel.
			await GeneralAsyncLoad (Configuration.getOrderFullURL(AppManager.instance.activeOrder.id), ProcessOrderResponse, true,null);
		}

		protected void SyncOrderResponse(byte[] byteContent, bool silent) {
			ProcessOrderResponse (byteContent, silent);
		}

		protected void DeleteItemProcessOrderResponse(byte[] byteContent, bool silent) {
			ProcessOrderResponse (byteContent, silent);
			
		}

		/// <summary>
		/// LastActionWasOffline captures isOffline before this method resets it to false. The lock
		/// serialises this method with basketCalculationResponse. Errors with an empty barcode are
		/// removed from the order, iterating a copy so the list can change. A null order leaves the
		/// active order untouched.
		/// </summary>
		protected void ProcessOrderResponse(byte[] byteContent, bool silent) {
			IsLoading = true;
			LastActionWasOffline = isOffline;
			orderChanged = true;
			bool itemErrorsPresent = false;
			string content = Encoding.UTF8.GetString(byteContent);
			lock (this) {
				OrderResponse response = JsonConvert.DeserializeObject<OrderResponse>(content);
				SmartOrder order = response.order;
				if (order != null) {
					if(order.itemErrors != null && order.itemErrors.Count > 0) {
						itemErrorsPresent = true;
						List<ItemErrorDto> itemErrorList = new List<ItemErrorDto>(order.itemErrors);
                        foreach (ItemErrorDto dto in itemErrorList)
                        {
							if(dto.barcode == "") {
								order.itemErrors.Remove(dto);
							}
                        }
					}
					AppManager.instance.activeOrder = order;
					updateView ();
				}

				gettingStatus = false;
			}

			IsLoading = false;
			isOffline = false;
			// A basket calculation is requested only when the response had no item errors. Errors
			// that were just dropped for an empty barcode still count.
			ShouldPerformBasketCalculation = !itemErrorsPresent;
			RaisePropertyChanged(() => ShouldPerformBasketCalculation);
		}


		async public Task GoToOfflineCheckout() {
			await SyncOrderAfterOfflineDetected (CheckoutProcessOrderResponse);
		}

		protected void CheckoutProcessOrderResponse(byte[] byteContent, bool silent) {
			ProcessOrderResponse(byteContent,silent);
			// Runs on a background task that polls every 50 ms until didClickedOnCheckout is
			// false, then navigates. handleOfflineRequest clears the flag on a repeated network
			// failure.
			Task.Run(() => {
				while(didClickedOnCheckout == true)
				{
					Thread.Sleep(50);
				}
				noItems = false;
				ShowViewModel<GoToCheckoutViewModel>();
			});
		}

		protected void ValidationProcessOrderResponse(byte[] byteContent, bool silent) {
			ProcessOrderResponse(byteContent,silent);
			Task.Run(() => {
				while(didClickedOnCheckout == true)
				{
					Thread.Sleep(50);
				}
				noItems = false;
				ShowViewModel<VerifyCartViewModel>();
			});
		}
			
		public override void BaseReportError (SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false) {
			// A network failure on a URL that is not a general service switches to offline
			// handling. A silent item-not-found error is ignored. Everything else is shown through
			// ReportError.
			if (exception is NetworkSmartException && !UrlExceptionContainsGeneralServices (url)) {
				handleOfflineRequest (obj);
			} else if (silent && exception.code == SmartException.ItemNotFoundExceptionCode) {
				return;
			} else {
				ReportError (exception);
            }
		}

		/// <summary>
		/// The first failure shows the offline popup and sets isOffline. A later failure while
		/// checkout is pending clears didClickedOnCheckout, which releases the polling tasks, and
		/// shows a timeout. The request type decides the local change: a DeleteItemRequest with
		/// quantity 3 becomes -3, and a ScanItemRequest keeps its quantity. Other requests, or
		/// deletes without a quantity, only refresh the view.
		/// </summary>
		private void handleOfflineRequest(object obj) {
			FinishedBasketCalculation = true;
			if (isOffline == false) {
				Mvx.Resolve<ISmartPopup> ().PopupDisplayer (new ScanItemsOfflineSmartException (), this);
				isOffline = true;
			} else if (didClickedOnCheckout == true) {
				didClickedOnCheckout = false;
				Mvx.Resolve<ISmartPopup> ().PopupDisplayer (new TimeOutSmartException (), this);
			}

			int quant = 0;

			if (obj is DeleteItemRequest) {
				DeleteItemRequest dir = obj as DeleteItemRequest;
				if (!dir.quantity.HasValue) {
					updateView ();
					return;
				}
				quant = (obj as DeleteItemRequest).quantity.Value * -1;
			} else if (obj is ScanItemRequest) {
				quant = (obj as ScanItemRequest).quantity;
			} else {
				updateView ();
				return;
			}

			OfflineScannedItem osi = generateOfflineScannedItem (quant);
			// An offline line with an empty barcode is not applied to the order.
			if (osi.scannedBarcode != "") {
				addOrUpdateOfflineItemInActiveOrder (osi, quant);
				removeItemFromActiveOrderListIfNeccessary ();
			}
			updateView ();
		}

        /// <summary>
        /// Builds the offline line from LastScanned, using the raw code as both name and barcode.
        /// The weighted flag comes from IItemBarcoderUtil.
        /// </summary>
        private OfflineScannedItem generateOfflineScannedItem(int quantity)
        {
			string lastScanned = AppManager.instance.LastScanned;
			IItemBarcoderUtil barcoderUtil = Mvx.Resolve<IItemBarcoderUtil> ();
			OfflineItem item = new OfflineItem {
				name = lastScanned,
				barcode = lastScanned,
			};
			return new OfflineScannedItem {
				quantity = quantity,
				scannedBarcode = lastScanned,
				isWeightedItem = barcoderUtil.isWeightedItem (lastScanned),
				item = item
			};
        }

		/// <summary>
		/// Chooses among three cases. If no line matches, or a weighted item is being added, a new
		/// line is appended, so each weighted scan gets its own line. If a weighted line exists and
		/// the quantity is zero or negative, that line is removed. Otherwise the quantity changes,
		/// capped at the localized limit, or Int32.MaxValue if that text does not parse. Example:
		/// limit 10, existing 8, adding 5 sets the quantity to 10 and raises totalItems by 2. The
		/// early return then skips the normal increase of 5.
		/// </summary>
		private void addOrUpdateOfflineItemInActiveOrder(OfflineScannedItem osi, int quantity) {
			ScannedItem alreadyPresentItem = AppManager.instance.activeOrder.items.FirstOrDefault (si => si.scannedBarcode.Equals (osi.item.barcode));
			if (alreadyPresentItem == null || (osi.isWeightedItem && quantity > 0)) {
				AppManager.instance.activeOrder.items.Add (osi);
			} else if (alreadyPresentItem != null && osi.isWeightedItem) {
				AppManager.instance.activeOrder.items.Remove (alreadyPresentItem);
			} else  {
				int itemLimit;
				try {
					itemLimit = Int32.Parse(LanguageUtils.LocalizedString ("limitedSpinnerQuantity"));
				}catch {
					itemLimit = Int32.MaxValue;
				}
				if (alreadyPresentItem.quantity + quantity > itemLimit) {
					AppManager.instance.activeOrder.totalItems += itemLimit - alreadyPresentItem.quantity;
					alreadyPresentItem.quantity = itemLimit;
					ReportError (new QuantityLimitSmartException ());
					return;
				}
				alreadyPresentItem.quantity += quantity;
            }
			AppManager.instance.activeOrder.totalItems += quantity;
		}

		/// <summary>
		/// Iterates a copy so lines can be removed. Every line's clicked flag is cleared.
		/// </summary>
		private void removeItemFromActiveOrderListIfNeccessary() {
			List<ScannedItem> activeItems = new List<ScannedItem> (AppManager.instance.activeOrder.items);
			foreach (ScannedItem si in activeItems) {
				si.clicked = false;
				if (si.quantity <= 0) {
					AppManager.instance.activeOrder.items.Remove (si);
                }
            }
		}

		public override void ReportError (SmartException exception) {
			// An unapproved intervention asks for confirmation and opens the approval flow only if
			// the user confirms.
			if (exception.code == SmartException.UnapprovedInterventionExcpetionCode) {
				Mvx.Resolve<ISmartPopup> ().ConfirmDisplayer (confirm => {
					if (confirm) {
						GoToApproveIntervention ();
					}
				}, exception, this, LanguageUtils.LocalizedString ("goToIntervention"));
			} else {
				Mvx.Resolve<ISmartPopup> ().PopupDisplayer (exception, this);
			}
		}

		public override void OperationCanceled () {
			if (gettingStatus) {
				base.OperationCanceled ();
			} else {
				gettingStatus = true;
				GetOrderStatus ();
			}
		}

		/// <summary>
		/// Skipped during checkout or while another calculation is pending. It sends only the order
		/// id.
		/// </summary>
		public async Task CallBasketCalculation() {
			if (didClickedOnCheckout || !FinishedBasketCalculation) {
				return;
			}
			FinishedBasketCalculation = false;
			orderChanged = false;
			await GeneralAsyncLoad (Configuration.getBasketCalculationEndPoint(), AppManager.instance.activeOrder.id, basketCalculationResponse, true);
		}

		/// <summary>
		/// The reply body is a SmartOrder rather than an OrderResponse. The clicked selection is
		/// carried over to the new order by matching barcodes.
		/// </summary>
		protected void basketCalculationResponse(byte[] byteContent, bool silent) {
			if (orderChanged) {
				return;
			}
			LastActionWasOffline = true;
			ScannedItem clickedItem = AppManager.instance.activeOrder.items.FirstOrDefault(si => si.clicked);
			string content = Encoding.UTF8.GetString(byteContent);
			lock (this) {
				SmartOrder so = JsonConvert.DeserializeObject<SmartOrder>(content);
				if (clickedItem != null) {
					ScannedItem matchingItem = so.items.FirstOrDefault (item => item.scannedBarcode == clickedItem.scannedBarcode);
					if (matchingItem != null) {
						matchingItem.clicked = true;
					}
				}
				AppManager.instance.activeOrder = so;
				FinishedBasketCalculation = true;
				updateView();
				// Started without being awaited inside the lock. It removes each error line
				// locally and sends a silent delete for it.
				removeItemErrors ();
			}
		}

		private async Task removeItemErrors() {
			SmartOrder so = AppManager.instance.activeOrder;
			if (so.itemErrors == null || so.itemErrors.Count == 0) {
				return;
			}
			List<ItemErrorDto> le = new List<ItemErrorDto> (so.itemErrors);
			foreach (ItemErrorDto ied in le) {
				await asyncRemoveItem (ied.barcode);
			}
		}

		private async Task asyncRemoveItem(string barcode) {
			ScannedItem currItem = AppManager.instance.activeOrder.items.FirstOrDefault (myItem => myItem.scannedBarcode == barcode);
			if (currItem != null) {
				AppManager.instance.activeOrder.items.Remove (currItem);
			}
			// The deletion is silent and has no response handler, so the local removal above is
			// the only visible effect.
			DeleteItemRequest dir = new DeleteItemRequest (barcode, true, 1);
			await GeneralAsyncLoad (Configuration.deleteLineFullURL (), dir, null, true);
		}

		public void UnsubsribeMessenger()
		{
			if (_messenger == null)
				return;

			if (_messenger.CountSubscriptionsFor<AddItemMessage> () != 0)
				_messenger.Unsubscribe<AddItemMessage> (_tokenAdd);

			if (_messenger.CountSubscriptionsFor<DeleteItemMessage> () != 0)
				_messenger.Unsubscribe<DeleteItemMessage> (_tokenDel);
		}

		protected override bool ReportWarning (SmartException smartException, Action<byte[], bool> responseStreamHandler,  Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
		{
			// This warning is treated as success when the additional attribute keyed by the code's
			// text is true. The body then goes to the normal response handler, and the method
			// returns true.
			if (smartException.code == SmartException.AdminServiceInactiveExceptionCode && (bool) AppManager.instance.GetObjectFromAdditionalAttributes (smartException.code + "")) {
				responseStreamHandler(byteContent, silent);
				return true;
			}

			return base.ReportWarning (smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);

		}

		#endregion

	}

}
