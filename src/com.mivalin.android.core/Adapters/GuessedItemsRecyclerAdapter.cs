/*
 * Lists guessed items on the EwpsAndGuessView screen with image, name, already-scanned count and
 * an add button. The constructor binds ItemsSource to the view model's GuessedItems, and replacing
 * the collection through the setter redraws all rows. Tapping add sends the bound item to the view
 * model's AddItemCommand through the host view.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using System.Collections.ObjectModel;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;
using Glide = Com.Bumptech.Glide.Glide;
using Com.Bumptech.Glide;

namespace com.mivalin.android.core
{
	public class GuessedItemsRecyclerAdapter : RecyclerView.Adapter
	{
		WeakReference<Context> _weakContext;
		IClickListener clickListener;
		ObservableCollection<GuessedItem> _itemsSource;

		public ObservableCollection<GuessedItem> ItemsSource
		{
			get { return _itemsSource; }
			set
			{
				_itemsSource = value;
				NotifyDataSetChanged();
			}
		}

		public GuessedItemsRecyclerAdapter(Context context)
		{
			_weakContext = new WeakReference<Context>(context);
			clickListener = new ClickListener((view, position) => { }, null);

			(context as EwpsAndGuessView)
				.CreateBinding(this)
				.For(source => source.ItemsSource)
				.To((EwpsAndGuessViewModel vm) => vm.GuessedItems).Apply();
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
			GuessedItem item = ItemsSource[position];
			GuessedItemViewHolder baseHolder = holder as GuessedItemViewHolder;

            Glide.With(Android.App.Application.Context)
			   .Load(item.scannedItem.item.imageUrl)
			   .Placeholder(Resource.Drawable.image_missing2)
			   .Error(Resource.Drawable.image_missing2)
			   .Into(baseHolder.ivItemImage2);

			// The add icon is shown only for items with a positive quantity, but the click handler
			// is attached either way. The image is cleared in the other case so a recycled row
			// does not keep an earlier icon.
			if (item.qty > 0)
			{
				baseHolder.ibAddButton.SetImageResource(Resource.Drawable.Add_Product);
			}
			else
			{
				baseHolder.ibAddButton.SetImageDrawable(null);
			}

			baseHolder.ibAddButton.SetOnClickListener(new ButtonOnClickListener(() =>
			{
				Context context;
				_weakContext.TryGetTarget(out context);
				var mainView = context as EwpsAndGuessView;
				mainView.ViewModel.AddItemCommand.Execute(item);
			}));

            // The label is the localized prefix, a space and the scanned quantity; a quantity of 3
            // gives the prefix followed by " 3".
            baseHolder.tvItemQuantity.Text = LanguageUtils.LocalizedString("guessedItemAlreadyScanned") + " " + item.scannedItem.quantity;

			baseHolder.tvItemName.Text = item.scannedItem.item.shortName;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.guessedItemsList_view, parent, false);
			return new GuessedItemViewHolder(view, clickListener);
		}
	}
}
