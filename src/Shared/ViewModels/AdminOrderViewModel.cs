/*
 * Lets an admin re-verify the active order by scanning its items. Each scan is matched against the
 * order lines in AppManager.instance.activeOrder and raises that line's adminVerificationQuantity.
 * Every scan then rebuilds the sorted list and checks for completion. Start needs an app user and
 * an active order and otherwise falls back to the splash screen. settings.IsRescanComplete is
 * shared state that keeps the completion popup from repeating.
 */
using Newtonsoft.Json;
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Acr.UserDialogs; 

namespace Shared
{
	public class AdminOrderViewModel : AdminMenuViewModel
	{
		/// <summary>
		/// Set by Init from the navigation parameter; a null or unparsable value gives false.
		/// </summary>
		private bool cameFromMainViewModel;

		private ObservableCollection<ScannedItem> adminScannedItems = new ObservableCollection<ScannedItem>();
		
		public void Init(string cameFromMainViewModel) {
			Boolean.TryParse(cameFromMainViewModel, out this.cameFromMainViewModel);
		}

		//Override this method to load data
		public override void Start()
		{
			if (AppManager.instance.appUser != null && AppManager.instance.activeOrder != null)
			{
				updateView();
			}
			else
			{
				Mvx.Trace("FATAL ERROR 276 (static vars are gone!) - RECOVERING BY RELOADING FROM SPLASH");
				ShowViewModel<SplashScreenViewModel>();
			}
			// Cleared on each start so the all-rescanned popup can appear again during this visit.
			AppManager.instance.settings.IsRescanComplete = false;
			base.Start();
		}

		private void updateView()
		{
			InvokeOnMainThread(() =>
			{
				_orderId = AppManager.instance.activeOrder.id.ToString();
				_count = AppManager.instance.activeOrder.totalItems;

				var items = new List<ScannedItem>(AppManager.instance.activeOrder.items);

				// A descending sort followed by Reverse gives ascending price: prices 5, 2, 9
				// become 9, 5, 2 and then 2, 5, 9.
				items.Sort((x, y) => y.price.CompareTo(x.price));
				items.Reverse();

				var index = 0;
				foreach (ScannedItem item in items)
				{
					// pos is written on the shared order line objects themselves, numbering the
					// displayed order from 0.
					item.pos = index++;
				}

				adminScannedItems = new ObservableCollection<ScannedItem>(items);
				RaiseAllPropertiesChanged();
			});
		}

		private void checkScanStatus()
		{
			// An order with no lines counts as complete. The popup shows only on the change to
			// complete, and any mismatch resets the flag so a later completion shows it again.
			var rescanComplete = true;
			foreach(ScannedItem item in AppManager.instance.activeOrder.items){
				if(item.quantity != item.adminVerificationQuantity)
				{
					rescanComplete = false;
					AppManager.instance.settings.IsRescanComplete = false;
					break;
				}
			}

			if(rescanComplete && !AppManager.instance.settings.IsRescanComplete)
			{
				Mvx.Resolve<ISmartPopup>().PopupDisplayer(new AllItemsReScannedSuccessSmartException(),this);
				AppManager.instance.settings.IsRescanComplete = true;
			}
		}

		public ObservableCollection<ScannedItem> ScannedItems
		{
			get { return adminScannedItems; }
			set { adminScannedItems = value; RaisePropertyChanged(() => ScannedItems); }
		}

		public IMvxCommand GoMainViewModel
		{
			get
			{
				return new MvxCommand(() => 
					navMainViewModel());
			}
			set { }
		}

       	public void navMainViewModel()
        {
			AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidChooseBagsKey, false);
            ShowViewModel<MainViewModel>();
        }

        public void navAdminDashboardViewModel()
        {
            ShowViewModel<AdminOrderListViewModel>();
        }



		public IMvxCommand GoSettings
		{
			get
			{
				return new MvxCommand(() =>
					ShowViewModel<SettingsViewModel>());
			}
			set { }
		}

		public IMvxCommand GoCheckout
		{
			get
			{
				return new MvxCommand(() =>
					ShowViewModel<GoToCheckoutViewModel>());
			}
			set { }
		}

		public IMvxCommand GoAdmin
		{
			get
			{
				return new MvxCommand(() => 
					ShowViewModel<AdminOrderListViewModel>());
			}
			set { }
		}

		public void RemoveCurrentOrder()
		{
			AppManager.instance.settings.IsRescanComplete = false;

			if (cameFromMainViewModel)
			{
				return;
			}

			AppManager.instance.activeOrder = null;
		}

		public void handleItemScanned(com.mivalin.devices.api.SmartBarcode barcode)
		{
			var scannedbarcode = barcode.Data;
			var barcoderUtil = Mvx.Resolve<IItemBarcoderUtil>();
			// When the parser returns a map, its Code entry replaces the raw data for matching and
			// its Weight entry gates weighted lines; without a map, no weight check runs.
			var codeMap = barcoderUtil.parseBarcode(scannedbarcode);
			string weight = null;
			if (codeMap != null) {
				weight = codeMap.GetValueOrDefault("Weight");
				scannedbarcode = codeMap.GetValueOrDefault("Code");
			}
			var itemAdded = false;
			var strippedBarcode = stripCode(scannedbarcode);
			// Leading zeros are dropped on both sides, so 00123 and 123 match.
			var scannedbarcodetrimmed = scannedbarcode.TrimStart(new Char[] { '0' } );
			var nrAddedItems = 0;
			foreach (ScannedItem item in AppManager.instance.activeOrder.items)
			{

				var itembarcodetrimmed = item.scannedBarcode.TrimStart (new Char[] { '0' });
				// One rule is enough: the raw data equals the line's scannedBarcode, the item
				// barcode equals the code or its stripped form, the item id equals the code, an
				// additional identifier equals it, or the zero-trimmed forms agree.
				if (item.scannedBarcode.Equals(barcode.Data) || 
					(item.item.barcode != null && (item.item.barcode.Equals(scannedbarcode) || item.item.barcode.Equals(strippedBarcode))) ||
					findByItemId(scannedbarcode, item.item) ||
					this.foundInAdditionalBarcodes(scannedbarcode, item.item.additionalIdentifiers) ||
					scannedbarcodetrimmed.Equals(itembarcodetrimmed)){
					if (weight != null) {
						// The value is divided by 1000, so 1250 becomes 1.25, and it must equal
						// item.weight exactly or the next line is tried; non-numeric text makes
						// Double.Parse throw.
						var weightDouble = Double.Parse(weight) / 1000;
						if (item.weight != weightDouble) {
							continue;
						}
					}
					// The line is already fully verified. For a weighted line, if it is the only
					// line with its scannedBarcode the scan is accepted silently; otherwise the
					// search continues so another copy can match.
					if (item.quantity == item.adminVerificationQuantity)
					{
						if (item.isWeightedItem) {
							nrAddedItems = 0;
							foreach (ScannedItem countitem in AppManager.instance.activeOrder.items){
								if (countitem.scannedBarcode == item.scannedBarcode) {
									nrAddedItems++;
								}
							}
							if (nrAddedItems <= 1) {
								itemAdded = true;
								break;
							}
							continue;
						}
						Mvx.Resolve<ISmartPopup>().PopupDisplayer(new ItemAlreadyScannedSmartException(),this);
					}
					else
					{
						item.adminVerificationQuantity++;
					}
					itemAdded = true;
					break;
				}
			}

			if (!itemAdded)
			{
				// A count above 1 means the last weighted match seen was fully verified and had
				// duplicates, so it is reported as already scanned; otherwise the scan is reported
				// as not found.
				if (nrAddedItems > 1) {
					Mvx.Resolve<ISmartPopup>().PopupDisplayer(new ItemAlreadyScannedSmartException(),this);
				} else {
					Mvx.Resolve<ISmartPopup>().PopupDisplayer(new AdminItemNotFoundSmartException(),this);
				}
			}

			updateView();
			checkScanStatus();
		}

		private bool foundInAdditionalBarcodes(string barcode, HashSet<ItemIdentifier> additionalIdentifiers)
		{
			foreach (var itemid in additionalIdentifiers) {
				if (itemid.code.Equals(barcode)) {
					return true;
				}	
			}

			return false;
		}

		private bool findByItemId(string barcode, Item item)
		{
			return item.id.Equals(barcode);
		}

		private string stripCode(string barcode)
		{
			// Codes with this prefix lose it and their leading zeros but keep at least one digit:
			// 72900012345 becomes 12345, and 72900000 becomes 0.
			if (barcode.StartsWith("7290")) {
				barcode = barcode.Substring(4);
				barcode = System.Text.RegularExpressions.Regex.Replace (barcode, "^0+(?!$)", "");
			}
			return barcode;
		}

		public override void ReportError(SmartException exception)
		{
			// Unapproved-intervention errors ask for confirmation and open the approval flow on
			// yes; all other errors go to the base handler.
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

		public override void SubscribeMessenger ()
		{
			
		}
	}
}
