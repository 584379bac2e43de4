/*
 * Shows the last scanned item or cart and decides where a scan leads next. GetItem and GetCart
 * load data from the server and pass the bytes to ProcessResponse or ProcessCartResponse. Each of
 * these stores its result in the shared AppManager instance, clears the other kind of scan and
 * calls updateView. updateView copies that shared state into the bound fields, and GoWeight and
 * ReportError read and clear the same state to choose the next screen.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;

using Newtonsoft.Json;
using System.Threading.Tasks;
using Shared.MivaLin.Model;
using Acr.UserDialogs;
using System.Text;
using System.Linq;

namespace Shared
{
	public class GarnonoScanViewModel : MenuViewModel
	{
		private string _itemName;
		private string _itemDesc;
		private string _itemSamples;
		private string _itemBarcode;
		private string _imageUrl;

		public override void Start ()
		{
			base.Start ();

			updateView ();
		}

		/// <summary>
		/// Runs on the main thread before it touches bound fields, then raises one notification for
		/// all properties. It reads only AppManager, so it can follow any response or error.
		/// </summary>
		public void updateView()
		{
			InvokeOnMainThread(() => {
				if (AppManager.instance.itemSampleResponse != null) 
				{
					ItemSampleResponse item = AppManager.instance.itemSampleResponse;
					_itemDesc = item.description == null ? "" : item.description.TrimEnd(' ');
					_itemBarcode = item.barcode;
					_imageUrl = Mvx.Resolve<IImageURLResolver>().GetImageUrlFromBarcode(_itemBarcode);
					_itemSamples = item.samples.Count.ToString ();
				}
				else
				{
					_itemName = null;
					_itemDesc = null;
					_itemBarcode = null;
					_imageUrl = null;
					_itemSamples = null;
				}

				// A loaded cart replaces the description line. For a cart numbered 17 it shows the
				// localized cartId label followed by " - 17".
				if (AppManager.instance.Cart != null)
				{
					_itemDesc = LanguageUtils.LocalizedString("cartId") + " - " + AppManager.instance.Cart.number;
				}
				RaiseAllPropertiesChanged();
			});
		}

		public string ItemName{ 
			get { return _itemName; } 
			set { 
				_itemName = value; 
				RaisePropertyChanged(() => ItemName); 
			} 
		}

		public string ItemDesc{ 
			get { return _itemDesc; } 
			set { 
				_itemDesc = value; 
				RaisePropertyChanged(() => ItemDesc); 
			} 
		}

		/// <summary>
		/// The label is added only to a non-empty count. Three samples show the samples label
		/// followed by " - 3", and null stays null so the binding stays blank.
		/// </summary>
		public string ItemSamples {
			get { 
				if(_itemSamples != null && _itemSamples.Length > 0)
				{
					return LanguageUtils.LocalizedString("samples") + " - " + _itemSamples; 
				}
				else
				{
					return _itemSamples; 
				}
			} 
			set { 
				_itemSamples = value; 
				RaisePropertyChanged(() => ItemSamples); 
			} 
		}

		public string ItemBarcode {
			get { 
				if (_itemBarcode != null && _itemBarcode.Length > 0) {
					return LanguageUtils.LocalizedString ("barcode") + " - " + _itemBarcode; 
				} else {
					return _itemBarcode; 
				}
			} 
			set { 
				_itemBarcode = value; 
				RaisePropertyChanged(() => ItemBarcode); 
			} 
		}

		public string ImageUrl {
			get { return _imageUrl; } 
			set { 
				_imageUrl = value; 
				RaisePropertyChanged(() => ImageUrl); 
			}
		}

		public void GoMain()
		{
			ShowViewModel<GarnonoMainViewModel>();
		}


		/// <summary>
		/// The checks run in order. A cart opens the box screen, a missing item shows an error
		/// popup, and any other case opens the weight screen.
		/// </summary>
		public IMvxCommand GoWeight {
			get {
				return new MvxCommand (() => {
					if(AppManager.instance.Cart != null)
					{
						ShowViewModel<GarnonoBoxViewModel>();
					}
					else if(AppManager.instance.itemSampleResponse == null)
					{
						ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
						popup.PopupDisplayer (new NoItemScannedSmartException(), this);
					}
					else
					{
						ShowViewModel<GarnonoWeightViewModel>();
					}
				});
			}
			set {
				
			}
		}

		/// <summary>
		/// The barcode is a separate argument to the load, while GetCart builds the barcode into
		/// the URL itself.
		/// </summary>
		public Task<bool> GetItem(string barcode) {
			return GeneralAsyncLoad (Configuration.getItemForSampleFullURL(), barcode, ProcessResponse);
		}

		public Task<bool> GetCart(string barcode) {
			return GeneralAsyncLoad (Configuration.getCartFullURL(barcode), ProcessCartResponse);
		}

		private void ProcessCartResponse(byte[] byteContent, bool silent) {
			var content = Encoding.UTF8.GetString (byteContent);

			// A cart scan replaces any item scan, so both item fields are cleared before the view
			// refreshes.
			AppManager.instance.Cart = Cart.toObj (content);
			AppManager.instance.LastScannedItem = null;
			AppManager.instance.itemSampleResponse = null;
			updateView ();
		}

		private void ProcessResponse(byte[] byteContent, bool silent) {
			var content = Encoding.UTF8.GetString (byteContent);

			AppManager.instance.itemSampleResponse = ItemSampleResponse.toObj (content);
			AppManager.instance.Cart = null;
			// Builds the item used by later screens. avgWeight falls back to 0 when there are no
			// samples, because Average throws on an empty sequence. For example, sample weights 10
			// and 20 give 15.
			var sampled = AppManager.instance.itemSampleResponse;
			AppManager.instance.LastScannedItem = new Item { id = sampled.itemId, barcode = sampled.barcode, description = sampled.description,
				weightSignature = new WeightSignatureDataExtender { avgWeight = sampled.samples.Count == 0 ? 0 : sampled.samples.Average (s => s.weight) } };
			updateView ();
		}

		public override void ReportError(SmartException exception) 
		{
			// Item-not-found asks for confirmation. Both answers clear the scan, and only yes
			// opens the weight screen with no item. Any other error shows a popup, clears the scan
			// and refreshes the view.
			if (exception.code == SmartException.ItemNotFoundExceptionCode) {
				ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
				popup.ConfirmDisplayer (result => {
					if (result) {
						AppManager.instance.LastScannedItem = null;
						AppManager.instance.itemSampleResponse = null;
						ShowViewModel<GarnonoWeightViewModel> ();
						return;
					} 
					else {
						AppManager.instance.LastScannedItem = null;
						AppManager.instance.itemSampleResponse = null;
						return;
					}
				}, exception, this); 
					
			} else {
				ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
				popup.PopupDisplayer (exception, null);
				AppManager.instance.LastScannedItem = null;
				AppManager.instance.itemSampleResponse = null;
				updateView ();
			}

		}

		/// <summary>
		/// Opens the weight screen only for an OK result, and a cancelled prompt does nothing.
		/// </summary>
		private void PromptResult(PromptResult result)
		{
			if (result.Ok) 
			{
				ShowViewModel<GarnonoWeightViewModel>();
			} 

		}


		public override void SubscribeMessenger ()
		{
			
		}

	}
}
