/*
 * Provides a vertical RecyclerView and its adapter for the admin order screen, listing scanned
 * items with an admin verification progress bar. The adapter's constructor binds its ItemsSource
 * to the view model's ScannedItems through MvvmCross, using the hosting context as an
 * AdminOrderView. Each time ItemsSource is assigned, the adapter refreshes every row and then
 * looks for the row whose barcode matches the last scan, scrolling to it. Rows are filled in
 * OnBindViewHolder with name, image, weight statistics, a quantity label and a colored progress
 * bar. The scroll needs the RecyclerView that the adapter stored when it was attached.
 */
using System;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Math = System.Math;
using Com.Bumptech.Glide;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerViewAdmin : RecyclerView
    {
        Context mContext;
        public BindableGroupRecyclerAdapterAdmin mAdapter { get; private set; }

        /// <summary>
        /// Creating the adapter here runs its binding at once, so the context passed in must be the
        /// AdminOrderView activity that holds the binding context.
        /// </summary>
        public BindableGroupRecyclerViewAdmin(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            mAdapter = new BindableGroupRecyclerAdapterAdmin(context);
            SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, reverseLayout: false));
            SetAdapter(mAdapter);
        }
    }

    public class BindableGroupRecyclerAdapterAdmin : RecyclerView.Adapter
    {
        private const float FONT_FACTOR = 3.0f;

        Context mContext;
        RecyclerView mRecyclerView;
        IClickListener clickListener;


        //this is the binded list that we use to create the view
        private ObservableCollection<ScannedItem> _itemsSource;

        /// <summary>
        /// The "as" cast yields null when the context is not an AdminOrderView, so the binding call
        /// in the constructor depends on that activity being the context.
        /// </summary>
        private com.mivalin.android.core.admin.AdminOrderView mainView
        {
            get { return mContext as com.mivalin.android.core.admin.AdminOrderView; }
        }
        public ObservableCollection<ScannedItem> ItemsSource
        {
            get { return _itemsSource; }
            // Assigned by the binding whenever the view model sets ScannedItems; the whole list is
            // redrawn and then the last scanned item is looked up for scrolling.
            set
            {
                _itemsSource = value;
                NotifyDataSetChanged(); // Use NotifyDataSetChanged when change whole item source (not in item basis)

                //here we check if the last thing scanned is the last added item to the list to update the recyclerview scrolling position
                findItemAndScrollListTo();
            }
        }

        public BindableGroupRecyclerAdapterAdmin(Context context)
        {
            mContext = context;
            // Row clicks reach this listener through the view holders but do nothing.
            clickListener =
                new ClickListener((view, position) => { },
                    null);

            mainView.CreateBinding(this).For(c => c.ItemsSource).To<AdminOrderViewModel>(vm => vm.ScannedItems).Apply();
        }
        #region overrides
        /// <summary>
        /// ItemsSource must already hold a collection, which the binding in the constructor
        /// supplies, before the RecyclerView asks for the count.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return ItemsSource.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ScannedItem scannedItem = ItemsSource[position];
            AdminOrderListViewHolder itemHolder = holder as AdminOrderListViewHolder;


            double quantity = scannedItem.quantity;
            double adminQuantity = scannedItem.adminVerificationQuantity;
            // An item counts as weighed when it has a positive weight or is flagged as weighted;
            // weighed rows show the weight instead of a count.
            bool weightItem = scannedItem.weight > 0 || scannedItem.isWeightedItem;

            // Operators get the vsc label hidden; the text is still filled in below.
            if (!AppManager.instance.settings.IsAdmin)
            {//for operators - the vsc number should not be visible - this is the only difference between opers and admins list items.
                itemHolder.vscTv.Visibility = ViewStates.Invisible;
            }
            itemHolder.vscTv.Text = scannedItem.item.vsc;
            Glide.With(mContext).Load(scannedItem.item.imageUrl).Placeholder(Resource.Drawable.image_missing2)
            .Error(Resource.Drawable.image_missing2).Into(itemHolder.ivItemImage2);


            // Both values are rounded to two places, so an average weight of 1.23456 shows as
            // "w:1.23".
            itemHolder.avgWeightTv.Text = "w:" + Math.Round(scannedItem.item.avgWeight, 2);
            itemHolder.stdTv.Text = "d:" + Math.Round(scannedItem.item.stdDev, 2);


            ILocalizationUtil locale = Mvx.Resolve<ILocalizationUtil>();
            Typeface regularTypeface = Typeface.CreateFromAsset(mContext.Assets, locale.GetRegularFontName());

            itemHolder.tvItemName.Typeface = regularTypeface;
            itemHolder.tvItemName.TextSize = 18.0f; //for some reason the Px complex unit doesn't work here and takes the dp...
            itemHolder.tvItemName.Text = scannedItem.item.shortName;
            itemHolder.qtyLayout.Visibility = ViewStates.Visible; //by default we make the quantity visible because we might hide it if there is no need
            // The quantity area is fixed at 80dp, converted to pixels for the current screen.
            itemHolder.qtyLayout.LayoutParameters.Width = convertDpToPixel(80, mContext);
            // A new clip drawable is built per bind; the ProgressBar's progress decides how much
            // of the flat rectangle is shown, and its color is set on bgShape.Paint below.
            ShapeDrawable bgShape = new ShapeDrawable(new Android.Graphics.Drawables.Shapes.RectShape());
            ClipDrawable progress = new ClipDrawable(bgShape, GravityFlags.Left, ClipDrawableOrientation.Horizontal);
            itemHolder.progressBar.ProgressDrawable = progress;

            if (weightItem)
            {
                itemHolder.tvQuantity.Text = scannedItem.weight.ToString();
                itemHolder.tvQuantity.Typeface = regularTypeface;
                itemHolder.tvQuantity.TextSize = 20.0f;
                itemHolder.tvQuantity.RequestLayout(); //make sure the change is reflected
                // Weighed items only show whether the admin verified them: full green bar when
                // adminQuantity is set, otherwise a red 4 percent sliver.
                if (adminQuantity != 0)
                {
                    bgShape.Paint.Color = Color.HSVToColor(new float[] { 120f, 1f, 1f });
                    itemHolder.progressBar.Progress = 0;  // Default Progress
                    itemHolder.progressBar.Progress = 100;
                }
                else
                {
                    bgShape.Paint.Color = Color.HSVToColor(new float[] { 0f, 1f, 1f });
                    itemHolder.progressBar.Progress = 0;  // Default Progress
                    itemHolder.progressBar.Progress = 4; //mark at least 4 percent of the item
                }
            }
            else
            {
                // Shows verified over expected, for example adminQuantity 2 and quantity 4 give
                // "2/4".
                itemHolder.tvQuantity.Text = "" + adminQuantity + "/" + quantity;
                itemHolder.tvQuantity.Typeface = regularTypeface;
                itemHolder.tvQuantity.TextSize = 20.0f;
                itemHolder.tvQuantity.RequestLayout();
                //progress bar color is changing from red to green as the quantity is changing
                double val = adminQuantity / quantity;
                // Hue runs from 0 (red) to 120 (green) with the ratio: 2 of 4 gives val 0.5, hue
                // 60 (yellow) and progress 50.
                bgShape.Paint.Color = Color.HSVToColor(new float[] { (float)val * 120, 1f, 1f });
                int progressVal = (Int32)(val * 100);
                itemHolder.progressBar.Progress = 0;  // Default Progress
                // The cast truncates, so a ratio such as 0.003 becomes 0 and is drawn as 4 to keep
                // a visible mark.
                itemHolder.progressBar.Progress = progressVal == 0 ? 4 : progressVal; //mark at least 4 percent of the item
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row view itself.
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_admin, parent, false);
            return new AdminOrderListViewHolder(view, clickListener);
        }
        #endregion

        #region util
        /// <summary>
        /// Rounds dp times the screen density, e.g. 80dp at density 2.625 gives 210 pixels.
        /// </summary>
        private int convertDpToPixel(float dp, Context c)
        {
            float density = c.Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }

        /// <summary>
        /// Leading zeros are stripped from both barcodes before comparing, so "00123" matches
        /// "123". On a match the stored last scan and its id are cleared so later list updates do
        /// not scroll again, and the list scrolls to the item's pos field rather than its index in
        /// the loop. Returns false when no item matches.
        /// </summary>
        private bool findItemAndScrollListTo()
        {
            string lastScanned = AppManager.instance.LastScanned;
            foreach (var item in _itemsSource)
            {
                string scannedbarcode = item.scannedBarcode.TrimStart('0');
                lastScanned = lastScanned.TrimStart('0');
                if (lastScanned.Equals(scannedbarcode))
                {
                    AppManager.instance.LastScanned = "";                        //cause we finish this scan we don't want to have it again
                    AppManager.instance.LastScannedId = "";
                    mRecyclerView.SmoothScrollToPosition(item.pos);
                    return true;
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Keeps the RecyclerView so findItemAndScrollListTo can scroll it.
        /// </summary>
        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            mRecyclerView = recyclerView;
        }
    }

    /// <summary>
    /// Holds the row's views, found once per inflated layout, and forwards clicks on the root
    /// layout to the adapter's listener.
    /// </summary>
    internal class AdminOrderListViewHolder : RecyclerView.ViewHolder, Android.Views.View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal View rootLayout;

        internal ProgressBar progressBar;

        internal TextView vscTv;
        internal View qtyLayout;
        internal TextView tvItemName, tvQuantity;
        internal ImageView ivItemImage2;
        internal TextView avgWeightTv, stdTv;

        public AdminOrderListViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            rootLayout = itemView.FindViewById(Resource.Id.rootLayout);

            progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);
            vscTv = itemView.FindViewById<TextView>(Resource.Id.vscTv);
            qtyLayout = itemView.FindViewById(Resource.Id.qtylayout);
            tvItemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
            tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
            ivItemImage2 = itemView.FindViewById<ImageView>(Resource.Id.ivItemImage2);

            avgWeightTv = itemView.FindViewById<TextView>(Resource.Id.avgWeightTv);
            stdTv = itemView.FindViewById<TextView>(Resource.Id.stdTv);
            rootLayout.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                // AdapterPosition can be RecyclerView.NoPosition (-1) when the row is being
                // removed or the layout is pending.
                clickListener.OnClick(v, AdapterPosition);
            }
        }
    }
}
