/*
 * Shows operator interventions in a vertical list and lets the user approve the ones that need it.
 * The constructor binds ItemsSource to the host view model's FilteredInterventions, so each new
 * list goes through the setter and redraws every row. Rows are inflated from one layout and bound
 * by position. An approval tap either opens the host's popup or runs the item's command and marks
 * the row approved in place.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;
using Com.Bumptech.Glide;
using com.mivalin.android.core.admin;

namespace com.mivalin.android.core
{
	public class AdminInterventionsRecyclerAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Held weakly so the click handlers on rows do not keep the activity alive; TryGetTarget
		/// leaves the local null once the activity is collected.
		/// </summary>
		WeakReference<Context> _weakContext;
		IClickListener clickListener;
		List<InterventionItemWrapper> _itemsSource;

		public List<InterventionItemWrapper> ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				_itemsSource = value;
				NotifyDataSetChanged();
			}
		}

		public AdminInterventionsRecyclerAdapter(Context context)
		{
			_weakContext = new WeakReference<Context>(context);
			// Every holder gets a listener whose callback does nothing.
			clickListener = new ClickListener((view, position) => { }, null);

			(context as OperatorInterventionView)
				.CreateBinding(this)
				.For(source => source.ItemsSource)
				.To((OperatorInterventionViewModel vm) => vm.FilteredInterventions).Apply();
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
			InterventionItemWrapper interventionResult = ItemsSource[position];

			AdminInterventionViewHolder baseHolder = holder as AdminInterventionViewHolder;

			baseHolder.transactionId.Text = interventionResult.orderId.ToString();
			baseHolder.messageText.Text = interventionResult.message;

			// Both branches set visibility because holders are recycled: a row that showed the
			// approval controls must hide them when it is reused for an item that needs none. The
			// icon and text are reset on each bind, so a reused row does not keep an earlier
			// approved state.
			if (interventionResult.interventionResult.approvalRequired)
			{           
				baseHolder.approveIntervention.Visibility = ViewStates.Visible;
				baseHolder.aprrovedText.Visibility = ViewStates.Visible;
				baseHolder.approveIntervention.SetImageResource(Resource.Drawable.notApproved);
				baseHolder.aprrovedText.Text = LanguageUtils.LocalizedString("awaiting");
				baseHolder.approveIntervention.SetOnClickListener(new ButtonOnClickListener(() =>
				{
					Context context;
					_weakContext.TryGetTarget(out context);
					// Interventions with sub-items go to the host popup, which gets the holder and
					// the bound position; the others are approved directly, and the row's icon and
					// label change without a rebind.
					if (interventionResult.items != null)
					{
						(context as OperatorInterventionView).ShowPopup(baseHolder, position);
					}
					else
					{
						interventionResult.InterventionSelectedCommand.Execute();
						baseHolder.approveIntervention.SetImageResource(Resource.Drawable.interventionApproved);
						baseHolder.aprrovedText.Text = LanguageUtils.LocalizedString("approved");
					}
				}));
			} else
			{
				baseHolder.approveIntervention.Visibility = ViewStates.Gone;
				baseHolder.aprrovedText.Visibility = ViewStates.Gone;
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.operator_intervention_item, parent, false);
			return new AdminInterventionViewHolder(view, clickListener, _weakContext);
		}
	}
}
