/*
 * Feeds a list of dots-menu actions into an Android list, one row per DotsMenuComponnent value,
 * and reports row taps through RowClicked. Each row's title and icon are chosen from its enum
 * value. The owning AdminOrderPageView's view model decides through ShouldDoAction whether a row
 * is drawn greyed out. The context is held weakly for drawable and color lookups, while the
 * inflater is taken from it once at construction.
 */
using System;
using Android.Views;
using System.Collections.Generic;
using Shared;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using com.mivalin.android.core.tools;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;

namespace com.mivalin.android.core
{
    public class AdminOrderDetailsDotsMenuAdapter : BaseAdapter, AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Raised from OnItemClick with the tapped row's enum value; it fires only if this adapter
        /// is also registered as the list's item-click listener.
        /// </summary>
        public EventHandler<DotsMenuComponnent> RowClicked { get; set; }

        private List<DotsMenuComponnent> componnentLists;
        private LayoutInflater mInflater;
        /// <summary>
        /// Held weakly so the adapter does not keep the activity alive; GetView assumes the target
        /// is still there.
        /// </summary>
        private System.WeakReference<Context> weakContext;

        public AdminOrderDetailsDotsMenuAdapter(List<DotsMenuComponnent> componnents, Context context)
        {
            this.componnentLists = componnents;
            this.mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            weakContext = new System.WeakReference<Context>(context);
        }

        #region implemented abstract members of BaseAdapter

        public override int Count => componnentLists.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            var item = componnentLists[position];
            // BaseAdapter must return a Java.Lang.Object, so the enum value is boxed in a wrapper
            // and read back through Obj.
            return new JavaObjectWrapper<DotsMenuComponnent>() { Obj = item };
        }

        public override long GetItemId(int position)
        {
            // The id is simply the position, e.g. row 2 has id 2.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = componnentLists[position];
            // Get our view for this position
            var view = mInflater.Inflate(Resource.Layout.adminDotsMenuCell, parent, false);

            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            ImageView imageView = view.FindViewById<ImageView>(Resource.Id.iconImageView);
            weakContext.TryGetTarget(out Context context);

            // Requires the context to be an AdminOrderPageView, whose view model supplies each
            // action's enabled state.
            AdminOrderTabViewModel model = (context as AdminOrderPageView).ViewModel;

            string title;
            Drawable image;

            switch (item)
            {
                case DotsMenuComponnent.Rescan:
                    title = Shared.LanguageUtils.LocalizedString("rescan");
                    image = ContextCompat.GetDrawable(context, Resource.Drawable.barcode_scan_black);
                    break;
                case DotsMenuComponnent.Push:
                    title = Shared.LanguageUtils.LocalizedString("push");
                    image = ContextCompat.GetDrawable(context, Resource.Drawable.push);
                    break;
                case DotsMenuComponnent.SwapDevice:
                    title = Shared.LanguageUtils.LocalizedString("swapDevice");
                    image = ContextCompat.GetDrawable(context, Resource.Drawable.SwapDeviceIcon);
                    break;
                // Any other value gives a row with an empty title and no icon.
                default:
                    title = "";
                    image = null;
                    break;
            }

            // Disabled actions keep their title and icon but are tinted with the GrayedOut color;
            // enabled rows need no reset because every row view is freshly inflated.
            if (!model.ShouldDoAction(item))
            {
                var grey = new Color((int)context.GetColor(Resource.Color.GrayedOut));
                titleTextView.SetTextColor(grey);
                imageView.SetColorFilter(grey, PorterDuff.Mode.SrcAtop);
            }

            titleTextView.Text = title;
            imageView.SetImageDrawable(image);

            return view;
        }

        #endregion

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            var item = componnentLists[position];
            RowClicked?.Invoke(this, item);
        }
    }
}
