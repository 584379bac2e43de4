/*
 * Handles a tap in the bag quantity popup by turning the tapped position into a quantity change.
 * Position 0 means quantity 1, so with quantity 3 a tap at position 4 adds 2. The activity is held
 * weakly, and taps after it has been collected do nothing.
 */
using System;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class SpinnerItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
    {
        ScannedItem bag;
        private WeakReference<PosPaymentView> _weakMainView;
        View spinnerButton;

        public SpinnerItemClickListener(ScannedItem selectedItem, PosPaymentView mainView, View spinnerButton)
        {
            bag = selectedItem;
            _weakMainView = new WeakReference<PosPaymentView>(mainView);
            this.spinnerButton = spinnerButton;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (bag != null)
            {
                PosPaymentView mainView;
                if (!_weakMainView.TryGetTarget(out mainView))
                    return;
                mainView.setLastViewUsed(spinnerButton);
                mainView.ViewModel.addQuantityFromSpinner(bag, position + 1 - bag.quantity);
            }
        }
    }
}
