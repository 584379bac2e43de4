/*
 * Hosts the past-transactions list when inflated from a layout: it creates the adapter from its
 * context, which the adapter binds as the transactions view, and lays rows out vertically in
 * normal order.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using com.mivalin.devices.android;
using Shared;
using Splat;
using Android.Support.V4.Widget;
using Newtonsoft.Json;

namespace com.mivalin.android.core
{
	public class HistoricalTransactionsRecyclerView: RecyclerView
	{

		public HistoricalTransactionsRecyclerAdapter mAdapter { get; private set; }

		Context mContext;
		public HistoricalTransactionsRecyclerView(Context context, IAttributeSet attrs) : base(context,attrs)
		{
			mContext = context;
			mAdapter = new HistoricalTransactionsRecyclerAdapter(context);
			SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
			SetAdapter(mAdapter);
		}
	}
}
