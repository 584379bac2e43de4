/*
 * Shows the possible missing items from the active order's last validation and lets the user add
 * or remove them through server calls. An AddGuessedItemMessage is routed into AddItemCommand,
 * which stores the item's barcode and sends an add request, or a delete request for a negative
 * qty. Each response handler replaces AppManager.instance.activeOrder, updates the totals, adjusts
 * the local guessed item's quantity and sets ReloadIndex so the view redraws one row or the whole
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Acr.UserDialogs;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Shared
{
	public class EwpsAndGuessViewModel : BaseCheckoutViewModel
	{
		/// <summary>
		/// Static, so a newly constructed instance can drop the handler stored by the previous one
		/// before subscribing its own.
		/// </summary>
		private static MvxSubscriptionToken _tokenAdd;

		private ObservableCollection<GuessedItem> _guessedItems = new ObservableCollection<GuessedItem>();

		private string lastBarcode;

		/// <summary>
		/// -1 tells the view there is no single row to reload.
		/// </summary>
		private int _reloadIndex = -1;

		private double _price;

		protected double _totalGrossPrice;

		public EwpsAndGuessViewModel()
		{
			ManualConstructor(Mvx.Resolve<IMvxMessenger>());
		}

		private void ManualConstructor(IMvxMessenger messenger)
		{
			// Without a messenger nothing is subscribed and _messenger is left unchanged.
			if (messenger == null)
			{
				return;
			}
			_messenger = messenger;
			if (_messenger.CountSubscriptionsFor<AddGuessedItemMessage>() != 0)
			{
				_messenger.Unsubscribe<AddGuessedItemMessage>(_tokenAdd);
			}
			_tokenAdd = messenger.Subscribe<AddGuessedItemMessage>(delegate(AddGuessedItemMessage message)
			{
				AddItemCommand.Execute(message.guessedItem);
			});
		}

		public override void Start()
		{
			base.Start();
			load();
		}

		private void load()
		{
			if (CheckAppUserIsActive("EwpsAndGuessViewModel"))
			{
				InvokeOnMainThread(delegate
				{
					var order = AppManager.instance.activeOrder;
					_price = AppManager.instance.activeOrder.totalPrice;
					_totalGrossPrice = AppManager.instance.activeOrder.totalGrossPrice;
					_orderId = AppManager.instance.activeOrder.id.ToString();
					_count = AppManager.instance.activeOrder.totalItems;
					// The list is copied, so removals change only this screen's collection, while
					// quantity changes reach the shared GuessedItem objects.
					_guessedItems = new ObservableCollection<GuessedItem>(AppManager.instance.activeOrder.validation.lastValidation.possibleMissingItems);
					_totalItems = "Items: " + order.totalItems;
					RaiseAllPropertiesChanged();
				});
			}
		}

		public ObservableCollection<GuessedItem> GuessedItems
		{
			get
			{
				return _guessedItems;
			}
			set
			{
				_guessedItems = value;
				RaisePropertyChanged(() => GuessedItems);
			}
		}

		public int ReloadIndex
		{
			get
			{
				return _reloadIndex;
			}
			set
			{
				_reloadIndex = value;
				RaisePropertyChanged(() => ReloadIndex);
			}
		}

		public string Price
		{
			get
			{
				// Shown rounded to two places, so 12.3456 becomes "12.35"; the setter's
				// Double.Parse throws on non-numeric text.
				return "" + Math.Round(_price, 2);
			}
			set
			{
				_price = Double.Parse(value);
				RaisePropertyChanged(() => Price);
			}
		}

		public string TotalGrossPrice
		{
			get
			{
				return "" + Math.Round(_totalGrossPrice, 2);
			}
			set
			{
				_totalGrossPrice = Double.Parse(value);
				RaisePropertyChanged(() => TotalGrossPrice);
			}
		}


		public IMvxCommand GoCheckout
		{
			get
			{
				return new MvxCommand(() => goCheckout());
			}
			set { }
		}

		private void goCheckout() {
			// _count comes from load or the last response; zero blocks checkout with a popup.
			if (_count == 0) {
				Mvx.Resolve<ISmartPopup>().PopupDisplayer(new NoItemsInOrderSmartException(),this);
			} else {
				ShowViewModel<GoToCheckoutViewModel>();
			}
		}


		private MvxCommand<GuessedItem> _addItemCommand;

		public ICommand AddItemCommand
		{
			get
			{
				// Created once and cached. lastBarcode must stay unchanged until the response
				// arrives, because the response handlers read it instead of the request.
				_addItemCommand = _addItemCommand ?? new MvxCommand<GuessedItem>((GuessedItem guessedItem) => {
					lastBarcode = guessedItem.scannedItem.item.barcode;
					AppManager.instance.LastScanned = "";
					if(guessedItem.qty < 0) {
						DeleteItem();
					} else {
						AddItem();
					}
				});
				return _addItemCommand;
			}
			set { }
		}

		private async void AddItem()
		{
			var obj = new ScanItemRequest(lastBarcode, 1);
			await GeneralAsyncLoad(Configuration.getAddItemToOrderFullURL(), obj, AddProcessOrderResponse);
		}

		private async void DeleteItem(int quantity = 1)
		{
			var obj = new DeleteItemRequest(lastBarcode, quantity);
			await GeneralAsyncLoad(Configuration.deleteLineFullURL(), obj, DeleteProcessOrderResponse);
		}

		private GuessedItem searchForItemInGuessedItems(string barcode){
			return GuessedItems.Where(gi => gi.scannedItem.item.barcode==barcode).FirstOrDefault();
		}

		private void AddProcessOrderResponse(byte[] byteContent, bool silent)
		{
			ProcessOrderResponse(byteContent, silent);
			var updateIndex = -1;
			var guessedItem = searchForItemInGuessedItems(this.lastBarcode);
			if(guessedItem != null) {
				// Mirrors the server add locally and reloads only that row.
				guessedItem.scannedItem.quantity++;
				updateIndex = GuessedItems.IndexOf(guessedItem);
			}
			updateView(updateIndex);
		}

		private void DeleteProcessOrderResponse(byte[] byteContent, bool silent)
		{
			ProcessOrderResponse(byteContent, silent);
			var guessedItem = searchForItemInGuessedItems(this.lastBarcode);
			var reloadIndex = -1;
			if(guessedItem != null) {
				guessedItem.scannedItem.quantity--;
				// At zero or below the row is removed and -1 requests a full refresh, so quantity
				// 1 dropping to 0 makes the row disappear.
				if(guessedItem.scannedItem.quantity <= 0) {
					GuessedItems.Remove(guessedItem);
				}else{
					reloadIndex = GuessedItems.IndexOf(guessedItem);
				}
			}
			updateView(reloadIndex);
		}

		private void ProcessOrderResponse(byte[] byteContent, bool silent)
		{
			var content = Encoding.UTF8.GetString(byteContent);

			// Locking on the instance keeps two responses from interleaving their updates; a null
			// order leaves state and totals unchanged.
			lock (this)
			{
				var orderResponse = JsonConvert.DeserializeObject<OrderResponse>(content);
				var order = orderResponse.order;
				if (order != null)
				{
					AppManager.instance.activeOrder = order;
					// The totals pass through the string setters so each raises its own change
					// notification.
					Price = order.totalPrice + "";
					TotalGrossPrice = order.totalGrossPrice + "";
					Count = order.totalItems;
				}
 			}
		}

		private void updateView(int index)
		{
			// Set before the list notification so the view already knows which row to redraw.
			ReloadIndex = index;
			RaisePropertyChanged(() => GuessedItems);
		}

		public override void ReportError(SmartException exception)
		{
			// Intervention errors offer the approval flow; other errors go to the base handler.
			if(exception.code == SmartException.UnapprovedInterventionExcpetionCode)
			{
				Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((confirm) => {
					if(confirm)
					{
						GoToApproveIntervention();
					}
				},exception,this,LanguageUtils.LocalizedString("goToIntervention"));
			}else{
				base.ReportError(exception);
			}
		}

	}
}
