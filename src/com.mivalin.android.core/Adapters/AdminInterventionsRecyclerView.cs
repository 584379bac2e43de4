/*
 * Hosts the intervention list when inflated from a layout: it builds the adapter from its own
 * context, which the adapter binds as the intervention view, and stacks rows vertically in normal
 * order.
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
	public class AdminInterventionsRecyclerView: RecyclerView
	{
		public AdminInterventionsRecyclerAdapter mAdapter { get; private set; }

		public AdminInterventionsRecyclerView(Context context, IAttributeSet attrs) : base(context,attrs)
		{
			mAdapter = new AdminInterventionsRecyclerAdapter(context);
			SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
			SetAdapter(mAdapter);
		}
	}
}
