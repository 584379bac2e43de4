/*
 * Holds two small helpers: a list click handler that changes a scanned item's quantity to the
 * value picked in a popup list, and a BasketCalculation wrapper whose property passes a
 * basket-calculation request on to MainActivity.
 */
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using Android.Graphics.Drawables;
using Android.Graphics;
using Shared;
using Android.OS;
using Java.IO;
using Android.Content;
using Android.Net;
using com.mivalin.android.core;
using Cirrious.CrossCore.Droid.Platform;
using Android.App;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using com.mivalin.android.core.Views.Image;

namespace com.mivalin.android.core
{
	public class ItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
	{

		PopupWindow popup;
		MainViewModel ViewModel;
		ScannedItem selectedItem;

		public ItemClickListener(PopupWindow popup, MainViewModel ViewModel, ScannedItem selectedItem)
		{
			this.popup = popup;
			this.ViewModel = ViewModel;
			this.selectedItem = selectedItem;
		}

		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
			popup.Dismiss();
			if (selectedItem != null && selectedItem.quantity > 0)
			{
				// The list position is zero-based, so it picks the quantity position + 1, and only
				// the difference is added or deleted. Example: with quantity 3, position 4 gives 5
				// and AddItem adds 2; position 0 gives 1 and DeleteItem removes 2; position 2
				// changes nothing.
				int difference = position + 1 - selectedItem.quantity;
                    
				var barcode = new SmartBarcode() {
					Data = selectedItem.scannedBarcode,
					BarcodeType = BarcodeType.UNKNOWN					
				};

				if (difference > 0)
				{
					ViewModel.AddItem(barcode, difference);
					return;
				}

				if (difference < 0)
				{
					this.ViewModel.DeleteItem(barcode, System.Math.Abs(difference));
					return;
				}
			}
		}
	}
    public class BasketCalculation
    {
		MainActivity mainView;
		public bool ShouldPerformBasketCalculation {
			get { return this.mainView.ViewModel.ShouldPerformBasketCalculation; }
			// Setting true starts the calculation and then clears the view model's flag; setting
			// false does nothing.
			set {
				if (value) {					
					this.mainView.startBasketCalculation ();
					this.mainView.ViewModel.ShouldPerformBasketCalculation = false;
				}
			}
		}

		public BasketCalculation (MainActivity mainView) {
			this.mainView = mainView;	
		}
    }
}
