/*
 * Recycler adapter that lists the view model's payment options and turns a row tap into the view
 * model's payment-selected command. The constructor binds ItemsSource to the view model's
 * PaymentOptions, so the bound collection arrives through the setter. Each row gets a localized
 * title and an image drawable, both looked up by the option's title key.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class PaymentOptionsRecyclerAdapter : RecyclerView.Adapter
    {
        private WeakReference<Context> _weakContext;
        private IClickListener clickListener;
        ObservableCollection<PaymentOption> _itemsSource;

        public ObservableCollection<PaymentOption> ItemsSource
        {
            get
            {
                return _itemsSource;
            }

            set
            {
                // Assigning a collection redraws every row. Only replacing the collection triggers
                // this refresh through the setter.
                _itemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public PaymentOptionsRecyclerAdapter(Context context)
        {
            // The context is held weakly so the adapter does not keep the activity alive. The
            // click handler looks it up again on every tap.
            this._weakContext = new WeakReference<Context>(context);
            this.clickListener = new ClickListener((view, position) =>
            {
                Context activity;
                _weakContext.TryGetTarget(out activity);
                var paymentOptionsView = (activity as PaymentOptionsView);
                ICommand command = paymentOptionsView.ViewModel.PaymentSelectedCommand;
                // The tapped position indexes ItemsSource directly, so it must match the list the
                // rows were bound from.
                command.Execute(ItemsSource[position]);
            }, null);

            (context as PaymentOptionsView).CreateBinding(this).For(x => x.ItemsSource).To<PaymentOptionsViewModel>(vm => vm.PaymentOptions).Apply();
        }

        public override int ItemCount
        {
            get { return ItemsSource.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var paymentOption = ItemsSource[position];
            var paymentOptionViewHolder = holder as PaymentOptionsViewHolder;
            var localizedTitle = LanguageUtils.LocalizedString(paymentOption.titleKey);
            paymentOptionViewHolder.paymentOptionTitle.Text = localizedTitle;
            // Reflection reads the drawable id from the Resource.Drawable field named exactly like
            // titleKey. The same key also serves as the string key above, so each option key needs
            // both a string resource and a drawable resource.
            int imageId = (int)typeof(Resource.Drawable).GetField(paymentOption.titleKey).GetValue(null);
            var drawable = ContextCompat.GetDrawable(Application.Context, imageId);
            paymentOptionViewHolder.paymentImageView.SetImageDrawable(drawable);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false so the RecyclerView can add the row itself. Every holder
            // shares the one click listener.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.payment_options_row, parent, false);
            return new PaymentOptionsViewHolder(view, this.clickListener);
        }
    };
}
