/*
 * Shows a list of scanned items in a RecyclerView, with one footer row after the last item.
 * GetItemViewType gives a large layout to the row at ClickedRowPosition and a small layout to
 * every other row, and each layout comes in weighted and regular forms. The large layout has a
 * tags variant for items with deposit, promotion, security tag or age restriction. Assigning
 * ItemsSource starts each refresh: in offline mode it rebinds everything and scrolls to the last
 * scanned barcode. Otherwise it compares the new count with lastCount to detect an insert or
 * removal, moves the expanded row, scrolls to the last scanned id and schedules a delayed full
 * rebind. OnAttachedToRecyclerView must run before ItemsSource is assigned, because the setter and
 * the scroll code use the stored RecyclerView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Support.V7.Widget;
using Android.Views;
using Cirrious.CrossCore;
using Android.Widget;
using System.Globalization;
using System.Collections.ObjectModel;
using Android.Graphics;
using Android.Content;
using Android.Util;
using Android.App;
using Android.OS;
using Com.Bumptech.Glide;
using Shared.MivaLin.Model;
using System.Threading;
using com.mivalin.devices.api;
namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerAdapter : RecyclerView.Adapter
    {
		/// <summary>
		/// The activity is held weakly, so the adapter does not keep it reachable. Each use
		/// resolves it with TryGetTarget and casts it to BaseMainActivity&lt;MainViewModel&gt; to
		/// reach the view model and the UI thread.
		/// </summary>
		private WeakReference<Context> _weakContext;
		/// <summary>
		/// Set in OnAttachedToRecyclerView. The setter, the scroll code and the animation cast it
		/// to BindableGroupRecyclerView or read its LinearLayoutManager.
		/// </summary>
		private RecyclerView baseRecyclerView;
		/// <summary>
		/// Item count at the previous assignment. itemsSourceChanged compares it with the new
		/// count: lastCount 3 and a new count of 4 means an insert, and a new count of 2 means a
		/// removal. The offline branch also syncs it, so the next online assignment compares
		/// against the right number.
		/// </summary>
		private int lastCount = 0;
		private ObservableCollection<ScannedItem> _itemsSource;
        /// <summary>
        /// Item of the large regular row bound most recently. The quantity button, AddItem and
        /// DeleteItem act on this field, not on an item captured per row.
        /// </summary>
        private ScannedItem selectedItem;
        private IClickListener clickListener;

        public ObservableCollection<ScannedItem> ItemsSource
        {
            get { return _itemsSource;  }

            set
            {
                _itemsSource = value;

				((BindableGroupRecyclerView)baseRecyclerView).RemoveDeleteButtonFromSwipedPos(-1);

				Context context; _weakContext.TryGetTarget(out context);
				// Offline branch: this runs when either the view model's last action was offline
				// or the global offline flag is set. It does a full rebind and then finds the row
				// by scanned barcode rather than by item id.
				if (((context as BaseMainActivity<MainViewModel>).ViewModel.LastActionWasOffline) || BaseViewModel.isOffline)
                {
                    NotifyDataSetChanged();
                    lastCount = ItemsSource.Count;
                    offlineFindItemAndScrollListTo(AppManager.instance.LastScanned);
                }
				else 
					itemsSourceChanged();
			}
		}

        /// <summary>
        /// Position of the expanded row, or -1 when no row is expanded. Insert, delete and scroll
        /// handling shift or replace it.
        /// </summary>
        public int ClickedRowPosition { get; set; }
        /// <summary>
        /// Stored in AppManager's shared attributes, so the first-row hint plays once per flag
        /// value, not once per adapter. The getter unboxes with a cast, so the key must already
        /// hold a bool before the first read.
        /// </summary>
        private bool didAnimateRow
        {
            get 
            {
                return (bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidAnimateSwipeFirstRowKey);
            }
            set { AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidAnimateSwipeFirstRowKey, value); }
        }
        /// <summary>
        /// Index of the row being deleted. DeleteItemInPosition or DeleteItem set it before asking
        /// the view model to delete. A value of -1 makes itemDeletedFromActiveOrder collapse the
        /// expanded row and rebind everything.
        /// </summary>
        private int itemIndexDeleted = -1;
        /// <summary>
        /// Quantity choices shown in the quantity picker. LimitSpinnerQuantity fills it and
        /// addSpinnerValuesIfNecessary grows it as quantities rise.
        /// </summary>
        private List<int> values = new List<int>();

        public BindableGroupRecyclerAdapter(Android.Content.Context context, IClickListener listener)
		{
			_weakContext = new WeakReference<Context>(context);
			clickListener = listener;
		}

		/// <summary>
		/// Appends 1 up to the smaller of the localized limit and 100, without clearing the list
		/// first. A limit of 30 gives 1..30, and a limit of 250 gives 1..100. int.Parse throws if
		/// the localized value is not a whole number.
		/// </summary>
		public void LimitSpinnerQuantity()
        {
            int limitedSpinnerMaxValue = int.Parse(LanguageUtils.LocalizedString("limitedSpinnerQuantity"));
            int maxValue = (limitedSpinnerMaxValue < 100) ? limitedSpinnerMaxValue : 100; // Set a bound of 100 with an items list.
            for (int i = 1; i <= maxValue; i++)
            {
                values.Add(i);
            }
        }

        public override int ItemCount
        {
            // The extra slot is the footer. GetItemViewType maps every position at or past
            // ItemsSource.Count to FOOTER_VIEW.
            get { return ItemsSource.Count + 1;   } // Total RecyclerView Item Count
        }
 
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ILocalizationUtil localizationService = Mvx.Resolve<ILocalizationUtil>();
			Typeface RegularFont = Typeface.CreateFromAsset(Application.Context.Assets, localizationService.GetRegularFontName());
			Typeface BoldFont = Typeface.CreateFromAsset(Application.Context.Assets, localizationService.GetBoldFontName());
            // The footer's position equals ItemsSource.Count, so returning here keeps
            // ItemsSource[position] from being read out of range.
            if (holder is FooterViewTemplate)
                return;

            ScannedItem item = ItemsSource[position];
            BaseRowTemplate viewHolder = holder as BaseRowTemplate;

            // These checks do not exclude each other: every template type the holder matches runs
            // its handler, in the order tags, large, small.
            if (holder is TagsRowTemplate)
            {
                HandleTagsViewHolder(holder, RegularFont, item);
            }
			if (holder is LargeRowTemplate)
			{
                HandleLargeRowViewHolder(holder, BoldFont, item);
            }
			if (holder is SmallRowTemplate)
			{
                HandleRegularRowViewHolder(holder, RegularFont, item);
			}
            
            // Fields shared by every BaseRowTemplate are set after the type-specific handlers.
            viewHolder.tvItemName.Text = item.item.shortName;
            int  id = Resource.Drawable.image_missing2;

            // Offline items show a fixed offline image. Other items load imageUrl through Glide,
            // with image_missing2 as both the placeholder and the error image.
            if (item is OfflineScannedItem)
				viewHolder.ivItemImage2.SetImageResource(Resource.Drawable.OfflineMode);
            else
				Glide.With(Application.Context).Load(item.item.imageUrl).Placeholder(id).Error(id).Into(viewHolder.ivItemImage2);

			if (!AppManager.instance.settings.IsAdmin)
				viewHolder.vscTv.Visibility = ViewStates.Invisible;

			viewHolder.vscTv.Text = item.item.vsc;
            // animateRow acts only on position 0, and only while the shared flag is unset.
            animateRow(viewHolder, position);
        }

        /// <summary>
        /// Fills a small row. The tag marker is visible when the item has any of deposit, a
        /// non-empty promotion list, age restriction or security tag. A RegularRowTemplate shows
        /// the quantity, and any other small row shows the weight.
        /// </summary>
        private static void HandleRegularRowViewHolder(RecyclerView.ViewHolder holder, Typeface regularFont, ScannedItem item)
        {
            SmallRowTemplate viewHolder = holder as SmallRowTemplate;
            viewHolder.tvQuantity.Typeface = regularFont;
            viewHolder.tvItemName.Typeface = regularFont;

            bool hasTags = item.hasDeposit || ((item.promotions != null) && (item.promotions.Count > 0)) || item.ageRestriction || item.tagged;


            if (hasTags) {
				viewHolder.mivtzaSml.Visibility = ViewStates.Visible;
			}
			else {
				viewHolder.mivtzaSml.Visibility = ViewStates.Invisible;
			}
            if (holder is RegularRowTemplate) {
                viewHolder.tvQuantity.Text = $"{item.quantity}";
            }
            else {
                viewHolder.tvQuantity.Text = $"{item.weight}";
            }
        }

		/// <summary>
		/// Fills a large row. Offline items show "0" for both prices. Other items show the unit
		/// price and the price minus the sum of every reward's reductionPrice, formatted with "."
		/// as the decimal separator. For example, a price of 12.5 with rewards of 2 and 0.5 shows
		/// 10.
		/// </summary>
		private void HandleLargeRowViewHolder(RecyclerView.ViewHolder holder, Typeface boldFont, ScannedItem item)
		{
			LargeRowTemplate viewHolder = holder as LargeRowTemplate;
			viewHolder.tvItemName.Typeface = boldFont;

			// A failure in pricing or in resizing the cart counter is logged through Mvx.Error.
			// The quantity controls below are still bound.
			try
			{
				NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
				numberFormatInfo.NumberDecimalSeparator = ".";
                
                if (item is OfflineScannedItem)
                {
					viewHolder.tvItemPrice.Text = "0";

					viewHolder.tvItemPrice2.Text = "0";
                }
                else
                {
                    var totalPrice = item.rewards.Sum((r) => r.reductionPrice);

                    viewHolder.tvItemPrice.Text = item.unitPrice.ToString(numberFormatInfo);

                    viewHolder.tvItemPrice2.Text = (item.price - totalPrice).ToString(numberFormatInfo);
                }
     

				// Runs on each large-row bind, so the cart counter's text size follows its current
				// text length.
				updateTotalItemsSize();
			}
			catch (Exception ex)
			{
				Mvx.Error("Critical error occured during scanning an item and not being on mainActivity ", ex);
			}


			// Only non-weighted large rows get the quantity picker and the add and delete buttons.
			// Weighted large rows show the weight on the same button.
			if (holder is LargeRegularRowTemplate || holder is LargeRegularRowWithTagsTemplate) {
                addSpinnerValuesIfNecessary(item);
                // Overwritten on every bind of such a row. The handlers read it when clicked, so
                // they act on whichever large regular row was bound last.
                selectedItem = item;

                ((Button)viewHolder.tvQuantity2).Text = $"{item.quantity}";
                // The click gives the activity's addListToMainView an ArrayAdapter over the shared
                // values list, together with selectedItem as read at click time.
                viewHolder.tvQuantity2.SetOnClickListener(new ButtonOnClickListener( ()  => {
                    ListView listView = new ListView(Application.Context);
                    var spinnerArrayAdapter = new ArrayAdapter<int>(Application.Context, Resource.Layout.spinner_text_view, values);
                    listView.Adapter = spinnerArrayAdapter;
                    Context context; _weakContext.TryGetTarget(out context);
                    var MainActivity = context as BaseMainActivity<MainViewModel>;
                    MainActivity.addListToMainView(spinnerArrayAdapter, null, selectedItem);
                } ));


                ImageButton addBtn;
                ImageButton deleteBtn;
                if (holder is LargeRegularRowTemplate)
                {
                    LargeRegularRowTemplate regularRowHolder = holder as LargeRegularRowTemplate;
                    addBtn = regularRowHolder.ibAddButton; deleteBtn = regularRowHolder.ibDeleteButton;
                }
                else
                {
                    LargeRegularRowWithTagsTemplate tagsRowHolder = holder as LargeRegularRowWithTagsTemplate;
                    addBtn = tagsRowHolder.ibAddButton; deleteBtn = tagsRowHolder.ibDeleteButton;
                }

                // The Tag keeps the quantity as it was at bind time, before AddItem changes it.
                addBtn.Tag = item.quantity;//setting old cuantity before adding item
                addBtn.SetOnClickListener(new ButtonOnClickListener(AddItem));

                deleteBtn.SetOnClickListener(new ButtonOnClickListener(DeleteItem));
			}
			else {
				((Button)viewHolder.tvQuantity2).Text = $"{item.weight}";
			}
		}

		/// <summary>
		/// Tag rows are recycled, so the layout is emptied and the Did* flags and deposit views are
		/// reset before anything is added. One tag view is then added per matching condition, in
		/// the order deposit, promotion, security, age restriction.
		/// </summary>
		private void HandleTagsViewHolder(RecyclerView.ViewHolder holder, Typeface regularFont, ScannedItem item)
		{
			TagsRowTemplate viewHolder = holder as TagsRowTemplate;
			viewHolder.tagsLayout.RemoveAllViews();
            viewHolder.DidAddDepositTag = false;
            viewHolder.DidAddPromotionTag = false;
            viewHolder.DidAddSecurityTag = false;
            viewHolder.DidAddAgeRestrictionTag = false;
            viewHolder.depositText.Visibility = ViewStates.Invisible;
            viewHolder.depositAmount.Visibility = ViewStates.Invisible;

			if (item.hasDeposit)
			{
                if (!viewHolder.DidAddDepositTag)
                {
					viewHolder.DidAddDepositTag = true;
					viewHolder.tagsLayout.AddView(new DepositTagTextView());
                }

				viewHolder.depositText.Visibility = ViewStates.Visible;
				viewHolder.depositAmount.Visibility = ViewStates.Visible;
				viewHolder.depositText.Typeface = regularFont;
				// The deposit amount is the sum of depositItems prices. For example, two deposits
				// of 0.3 show 0.6.
				viewHolder.depositAmount.money = item.depositItems.Sum(di => di.price);
			}

			if (item.promotions != null && item.promotions.Count > 0)
			{
				viewHolder.promoTextTv.Visibility = ViewStates.Visible;
                if (!viewHolder.DidAddPromotionTag)
                {
					viewHolder.DidAddPromotionTag = true;
					viewHolder.tagsLayout.AddView(new PromotionTagTextView());
                }

				viewHolder.promoTextTv.Typeface = regularFont;
				// Only the first promotion's description is shown. If that element is null, ?.
				// yields null text.
				viewHolder.promoTextTv.Text = item.promotions[0]?.description;
			}
			else //this was added because in case of using item with promotion and after that item without promotion (without scanning other promtion item)
				viewHolder.promoTextTv.Visibility = ViewStates.Gone;
			
			if (item.tagged && !viewHolder.DidAddSecurityTag)
			{
                viewHolder.DidAddSecurityTag = true;
				viewHolder.tagsLayout.AddView(new SecurityTagTextView());
			}

			if (item.ageRestriction && !viewHolder.DidAddAgeRestrictionTag)
			{
                viewHolder.DidAddAgeRestrictionTag = true;
                viewHolder.tagsLayout.AddView(new AgeRestrictionTextView()); 
			}
		}

		/// <summary>
		/// Converts the view type back to RowTypes and inflates the matching layout with
		/// attachToRoot false, because RecyclerView attaches the view itself. The footer gets no
		/// click listener, and a value outside these cases returns null.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch ((RowTypes)viewType)
            {
				case RowTypes.REGULAR_ITEM:
					View regularView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_regular_item_sml, parent, false);
					return new RegularRowTemplate(regularView, clickListener);

				case RowTypes.WEIGHTED_ITEM:
					View weightView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_weight_item_sml, parent, false);
					return new WeightedRowTemplate(weightView, clickListener);

				case RowTypes.LARGE_ROW_REGULAR_ITEM:
					View largeRegularRowView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_regular_item, parent, false);
					return new LargeRegularRowTemplate(largeRegularRowView, clickListener);

				case RowTypes.LARGE_ROW_WEIGHTED_ITEM:
					View largeWeightedRowView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_weight_item, parent, false);
					return new LargeWeightedRowTemplate(largeWeightedRowView, clickListener);

				case RowTypes.LARGE_REGULAR_ITEM_WITH_TAGS:
					View largeRegularRowWithTagsView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_regular_item_with_tags, parent, false);
					return new LargeRegularRowWithTagsTemplate(largeRegularRowWithTagsView, clickListener);

				case RowTypes.LARGE_WEIGHTED_ITEM_WITH_TAGS:
					View largeWeightedRowWithTagsView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_weight_item_with_tags, parent, false);
					return new LargeWeightedRowWithTagsTemplate(largeWeightedRowWithTagsView, clickListener);

				case RowTypes.FOOTER_VIEW:
					View footerView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_footer, parent, false);
					return new FooterViewTemplate(footerView);
			}

            return null;
        }
  
        /// <summary>
        /// With 3 items, position 3 is the footer. Every position other than ClickedRowPosition is
        /// small. If the expanded row is weighted and has a promotion, it becomes
        /// LARGE_WEIGHTED_ITEM_WITH_TAGS. With ClickedRowPosition at -1, every item row is small.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position >= ItemsSource.Count)
                return (int)RowTypes.FOOTER_VIEW;

            ScannedItem item = ItemsSource[position];
            // An item counts as weighted when it has a positive weight or carries the weighted
            // flag.
            bool isWeightedItem = item.weight > 0 || item.isWeightedItem;
            RowTypes rowType;

            if (ClickedRowPosition == position)
			{
                // Item includes deposit, promotion or security (tagged)
                if (item.hasDeposit || ((item.promotions != null) && (item.promotions.Count > 0)) || item.tagged || item.ageRestriction)
                {
					if (isWeightedItem) {
						rowType = RowTypes.LARGE_WEIGHTED_ITEM_WITH_TAGS;
					}
					else {
						rowType = RowTypes.LARGE_REGULAR_ITEM_WITH_TAGS;
					}
                }
                else
                {
                    if (isWeightedItem) {
                        rowType = RowTypes.LARGE_ROW_WEIGHTED_ITEM;
                    }
                    else {
                        rowType = RowTypes.LARGE_ROW_REGULAR_ITEM;
                    }
                }
            }
			else { // Not chosen
				if (isWeightedItem) {
					rowType = RowTypes.WEIGHTED_ITEM;
				}
				else{
					rowType = RowTypes.REGULAR_ITEM;
				}
			}
            return (int)rowType;
        }
       
        /// <summary>
        /// Keeps the RecyclerView for the scroll, layout-manager and swipe calls made later.
        /// </summary>
        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            baseRecyclerView = recyclerView;
            base.OnAttachedToRecyclerView(recyclerView);
        }

        /// <summary>
        /// Online refresh. A grown count sets toScrollDown and a shrunk count sets removed; for
        /// example, lastCount 5 and a new count of 4 gives removed true. The removal is handled
        /// first, so ClickedRowPosition is already shifted before any scrolling. If LastScannedId
        /// is set and a row matches, the scroll handles the update. With no match, a grown list is
        /// treated as an insert at the top, and any other case gets a full rebind. An empty
        /// LastScannedId ends the refresh after the removal handling.
        /// </summary>
        private void itemsSourceChanged()
        {
			bool toScrollDown = ItemsSource != null ? (lastCount < ItemsSource.Count) : true;
			bool removed = ItemsSource != null ? (lastCount > ItemsSource.Count) : false;

			lastCount = ItemsSource.Count;
			string lastId = AppManager.instance.LastScannedId;
			if (removed)
				itemDeletedFromActiveOrder();

			if (lastId != null && lastId.Length > 0)
			{
                bool found = findItemAndScrollListTo(lastId, toScrollDown);
                if (found){
                     return;
				}
				else if (toScrollDown)
                {
                    itemInsertedToActiveOrder();
                    notifyChangesAfterItemAddOrRemoved();
                }
                else
                    NotifyDataSetChanged();
			}
        }

        /// <summary>
        /// Matches on item.id and stops at the first match. It clears LastScannedId so the next
        /// assignment does not scroll again, and marks the item clicked. Weighted items scroll to
        /// 0, and other items to their pos.
        /// </summary>
        private bool findItemAndScrollListTo(string lastId, bool itemInserted)
        {
            foreach (ScannedItem si in ItemsSource)
            {
                string itemId = si.item.id;
                if (lastId.Equals(itemId))
                {
                    AppManager.instance.LastScannedId = "";
                    si.clicked = true;
                    if (si.isWeightedItem)
                        scrollToPosition(0, itemInserted);
                    else
                        scrollToPosition(si.pos, itemInserted);
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// The new item is taken to be at position 0. The range refresh reads the old
		/// ClickedRowPosition, so it must run before the expansion moves to row 0.
		/// </summary>
		private void itemInsertedToActiveOrder()
        {
			NotifyItemInserted(0);
            customNotifyItemRangeChanged(2);
            ClickedRowPosition = 0;
        }

        /// <summary>
        /// With a known index, the removal is animated and the expanded position is adjusted.
        /// Deleting the expanded row collapses it, and a row below the deleted one moves up; for
        /// example, expanded 4 with 2 deleted becomes 3. With no known index, nothing stays
        /// expanded and every row rebinds.
        /// </summary>
        private void itemDeletedFromActiveOrder()
        {
            if (itemIndexDeleted != -1)
            {
                NotifyItemRemoved(itemIndexDeleted);

                if (ClickedRowPosition != -1) 
                { 
                    if (ClickedRowPosition == itemIndexDeleted)
                    {
                        ClickedRowPosition = -1;
                    }
                    else if (ClickedRowPosition > itemIndexDeleted)
                    {
                        ClickedRowPosition -= 1;
                    }
                }
                notifyChangesAfterItemAddOrRemoved(); // for lack of animations
            }
            else
            {
                ClickedRowPosition = -1;
                NotifyDataSetChanged(); // for lack of animations
            }
        }

        /// <summary>
        /// The index is recorded before the view model deletes, so the later ItemsSource assignment
        /// can animate that exact removal.
        /// </summary>
        public void DeleteItemInPosition(int position)
        {
            itemIndexDeleted = position;
            ScannedItem item = ItemsSource[position];
            Context context; _weakContext.TryGetTarget(out context);
            (context as BaseMainActivity<MainViewModel>).ViewModel.deleteItemRow(item);
        }

        /// <summary>
        /// The base size is the dimension in pixels divided by density, applied as sp. Counter text
        /// of three or more characters shrinks to 65%: a 16 sp base gives 10.4 sp for "120", while
        /// "99" stays at 16 sp.
        /// </summary>
        private void updateTotalItemsSize()
        {
            Context context; _weakContext.TryGetTarget(out context);
            TextView orderSizeTv = (context as BaseMainActivity<MainViewModel>).FindViewById<TextView>(Resource.Id.tvCartCounter);

            int orderSizeTvTextSize = (int)(Application.Context.Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText) / Application.Context.Resources.DisplayMetrics.Density);

			if (orderSizeTv.Text.Length >= 3)
			{
				float sizeToSetSp = orderSizeTvTextSize * 0.65f;
				orderSizeTv.SetTextSize(ComplexUnitType.Sp, sizeToSetSp);
			}
			else
			{
				orderSizeTv.SetTextSize(ComplexUnitType.Sp, orderSizeTvTextSize);
			}
        }

        /// <summary>
        /// Keeps about ten or more choices above the item's quantity, adding up to 20 at a time and
        /// stopping at the localized limit. For example, with 30 values, a limit of 100 and a
        /// quantity of 25, the gap is 5, which is under 10, so difValue is 20 and 31..45 are added.
        /// With 90 values and a quantity of 85, difValue is 10 and 91..95 are added.
        /// </summary>
        private void addSpinnerValuesIfNecessary(ScannedItem item)
        {
			// Add proper values if necessary
			int limitedSpinnerMaxValue = int.Parse(LanguageUtils.LocalizedString("limitedSpinnerQuantity"));
			int valuesCount = values.Count;
			if (valuesCount <= limitedSpinnerMaxValue && valuesCount - item.quantity < 10)
			{
				int difValue = (valuesCount + 20 > limitedSpinnerMaxValue) ? limitedSpinnerMaxValue - valuesCount : 20;
				for (int i = valuesCount + 1; i <= item.quantity + difValue; i++)
				{
					values.Add(i);
				}
			}
		}

		/// <summary>
		/// An insert refreshes 2 rows from the old expanded position, and a change refreshes 1.
		/// ClickedRowPosition is reassigned after that refresh, so the refresh targets the row that
		/// is collapsing. Then the list scrolls and a delayed full rebind is queued.
		/// </summary>
		private void scrollToPosition(int position, bool itemInserted)
        {
            int itemSizeChanged;
            if (itemInserted) {
                NotifyItemInserted(position);
                itemSizeChanged = 2;
            }
            else {
                NotifyItemChanged(position);
                itemSizeChanged = 1;
            }
			customNotifyItemRangeChanged(itemSizeChanged);
            ClickedRowPosition = position;
           
			baseRecyclerView.SmoothScrollToPosition(position);
            notifyChangesAfterItemAddOrRemoved();
        }

        /// <summary>
        /// Sends a range change only when the expanded row is currently on screen, starting at that
        /// row. The cast requires a LinearLayoutManager.
        /// </summary>
        private void customNotifyItemRangeChanged(int itemCount)
        {
            var layoutManager = (LinearLayoutManager)baseRecyclerView.GetLayoutManager();

            int firstVisible  = layoutManager.     FindFirstVisibleItemPosition();
            int lastVisible   = layoutManager.     FindLastVisibleItemPosition();

            if (ClickedRowPosition != -1 && ClickedRowPosition >= firstVisible && ClickedRowPosition <= lastVisible)
            {
                NotifyItemRangeChanged(ClickedRowPosition, itemCount);
            }
        }

        // Row slide-right animation when loading the summary page
		private async void animateRow(BaseRowTemplate holder, int position)
		{
			if (position == 0 && !didAnimateRow && bool.Parse(LanguageUtils.LocalizedString("useAnimations")))
			{
				didAnimateRow = true;
				int duration = 500;
				int translation = convertDpToPixel(100, Application.Context);
				// When isLtr is true the row moves toward negative X. Otherwise it moves toward
				// positive X.
				translation = bool.Parse(LanguageUtils.LocalizedString("isLtr")) ? -translation : translation;
				int delay = 1000;
				Action resetAction = () =>
				{
					holder.deleteSwipeRelative.Visibility = ViewStates.Gone;
					(baseRecyclerView as BindableGroupRecyclerView).AttachToRecyclerView();
				};

				await Task.Run(() =>
				{
					Thread.Sleep(delay);
					Context context; _weakContext.TryGetTarget(out context);
					var MainActivity = context as BaseMainActivity<MainViewModel>;

					// Animate
					MainActivity.RunOnUiThread(() =>
					{
						holder.deleteSwipeRelative.Visibility = ViewStates.Visible;
						holder.subRootLayout.Animate().TranslationX(translation).SetDuration(duration).Start();
					});

					// Animate
					Thread.Sleep(duration + 25);
					MainActivity.RunOnUiThread(() =>
					{
						holder.subRootLayout.Animate().TranslationX(0).SetDuration(duration).Start();
					});

					// Reset back (to enable user to view the change as well)
					Thread.Sleep(duration + 25);
					MainActivity.RunOnUiThread(resetAction);
				});
			}
		}

        /// <summary>
        /// Waits 350 ms off the UI thread, then posts NotifyDataSetChanged to the activity's UI
        /// thread. Every row then rebinds after the targeted notifications sent just before.
        /// </summary>
        private async void notifyChangesAfterItemAddOrRemoved()
		{
            await Task.Run(() => {
                Thread.Sleep(350);
                Context context; _weakContext.TryGetTarget(out context);
                var MainActivity = context as BaseMainActivity<MainViewModel>;
                MainActivity.RunOnUiThread(() => NotifyDataSetChanged());
            });
		}


		/// <summary>
		/// Matches the row by scannedBarcode against AppManager.LastScanned. It makes no notify
		/// calls, because the setter has already rebound everything. It clears LastScannedId and
		/// sets the expanded position directly: 0 for weighted items, pos for others.
		/// </summary>
		private bool offlineFindItemAndScrollListTo(string lastBarcode)
		{
			foreach (ScannedItem si in ItemsSource)
			{
				string itemBarcode = si.scannedBarcode;
				if (lastBarcode.Equals(itemBarcode))
				{
					AppManager.instance.LastScannedId = "";
					si.clicked = true;
					int pos = si.isWeightedItem ? 0 : si.pos;
					ClickedRowPosition = pos;
					baseRecyclerView.SmoothScrollToPosition(pos);
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Finds the first item whose barcode matches selectedItem and records its index, or -1 if
        /// none matches, so the following assignment can animate the removal. It then asks the view
        /// model to delete 1 unit by a QR_CODE SmartBarcode built from that barcode, and has the
        /// activity refresh its offline items.
        /// </summary>
        private void DeleteItem()
        {
            ScannedItem item = ItemsSource.FirstOrDefault(si => si.scannedBarcode == this.selectedItem.scannedBarcode);
            this.itemIndexDeleted = item != null ? this.ItemsSource.IndexOf(item) : -1;
			
			Context context; _weakContext.TryGetTarget(out context);
			var MainActivity = context as BaseMainActivity<MainViewModel>;
			var barcode = new SmartBarcode() { Data = selectedItem.scannedBarcode, BarcodeType = BarcodeType.QR_CODE };
			MainActivity.ViewModel.DeleteItem(barcode, 1);
			MainActivity.UpdateListWithOfflineItems();
        }
        /// <summary>
        /// Mirrors DeleteItem for adding 1 unit, without recording an index.
        /// </summary>
        private void AddItem()
        {
			Context context; _weakContext.TryGetTarget(out context);
			var MainActivity = context as BaseMainActivity<MainViewModel>;
			var barcode = new SmartBarcode() { Data = selectedItem.scannedBarcode, BarcodeType = BarcodeType.QR_CODE };
			MainActivity.ViewModel.AddItem(barcode, 1);
			MainActivity.UpdateListWithOfflineItems();
        }

        /// <summary>
        /// Rounds dp times screen density to whole pixels. For example, 100 dp at density 2.75
        /// gives 275 px.
        /// </summary>
        public int convertDpToPixel(float dp, Context c)
        {
            var density = c.Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }
	}
}
