/*
 * Lists past orders with id, checkout time and total, bound to HistoricalOrders of the hosting
 * view model, and opens an invoice screen for an order when its button is tapped. Unlike the other
 * list adapters, it keeps the context as a strong reference and reaches the host view through a
 * cast on each use.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;
using com.mivalin.android.core.admin;
using Cirrious.MvvmCross.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Android.Widget;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
    public class HistoricalTransactionsRecyclerAdapter : RecyclerView.Adapter
	{
		Context mContext;
		IClickListener clickListener;
		List<SmartOrder> _itemsSource;
		/// <summary>
		/// Casts on every access, so it is null when the context is not a
		/// HistoricalTransactionsView.
		/// </summary>
		private HistoricalTransactionsView mainView {
			get
			{
				return mContext as HistoricalTransactionsView;
			}
		}

		public List<SmartOrder> ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				_itemsSource = value;
				NotifyDataSetChanged();
			}
		}

		public HistoricalTransactionsRecyclerAdapter(Context context)
		{           
			mContext = context;
			clickListener = new ClickListener((view, position) => { }, null);
			mainView
				.CreateBinding(this)
				.For(source => source.ItemsSource)
				.To((HistoricalTransactionsViewModel vm) => vm.HistoricalOrders).Apply();
		}

		public override int ItemCount
		{
			get
			{
				return ItemsSource.Count;
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			SmartOrder order = ItemsSource[position];
			HistoricalTransactionViewHolder baseHolder = holder as HistoricalTransactionViewHolder;

			baseHolder.historicalTransactionId.Text = order.id + "";
			baseHolder.historicalTransactionDate.Text = order.checkoutTimeStr;
			baseHolder.historicalTransactionAmount.money = order.totalPrice;
			// The order id is stored under the button's own resource id as the tag key, which
			// keeps it apart from the plain tag.
			baseHolder.viewHistoricalTransactionBtn.SetTag(Resource.Id.viewHistoricalTransactionBtn, order.id);
			baseHolder.viewHistoricalTransactionBtn.SetOnClickListener(new ButtonOnClickListener(() =>
			{                
				// The handler uses the order captured at bind time and asks MvvmCross to show
				// InvoiceViewModel, passing that id as the string parameter "orderId".
				var intentOrder = order.id + "";
				var viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
				var req = MvxViewModelRequest<InvoiceViewModel>.GetDefaultRequest();
				req.ParameterValues = new Dictionary<string, string>();
				req.ParameterValues.Add("orderId", intentOrder);
				viewDispatcher.ShowViewModel(req);
			}));
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.historical_transaction_details, parent, false);
			return new HistoricalTransactionViewHolder(view, clickListener);
		}
	}
}
