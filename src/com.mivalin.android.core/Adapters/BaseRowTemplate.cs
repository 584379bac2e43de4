/*
 * Provides RecyclerView view holders for product and category rows. The base holder looks up the
 * shared child views once, hides the swipe-delete area and sends taps on rootLayout to an
 * IClickListener along with the row's adapter position. The small-row subclass adds quantity and
 * image views, and its ClickedOnRow override only calls the base, which is what reaches the
 * listener.
 */
using System.Json;
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using static Android.Support.V7.Widget.RecyclerView;
using Shared;
using Android.App;
using Android.Views;
using Android.Support.Graphics.Drawable;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Content;
using System.Linq.Expressions;
using Android.Support.V4.Widget;
using Android.Renderscripts;
using com.mivalin.devices.android;
using Android.Graphics.Drawables.Shapes;
using Android.Net.Wifi;
using com.mivalin.devices.api;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Views;
using Android.Hardware;
using System.Security;
using Android.Views.InputMethods;
using Android.Support.V4.Text;
using Android.Support.V4.View;
using static com.mivalin.android.core.ProgressDialog;
using Android.InputMethodServices;
using Android.Text.Style;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Base template for item in recyclerView
    /// </summary>
    public class BaseRowTemplate : RecyclerView.ViewHolder, View.IOnClickListener
    {
        /// <summary>
        /// May be null, in which case ClickedOnRow drops the tap.
        /// </summary>
        protected IClickListener clickListener;

        public TextView tvItemName { get; private set; }
        public ImageView ivItemImage2 { get; private set; }
        public TextView vscTv { get; private set; }
        public View rootLayout { get; private set; }
        public View subRootLayout { get; private set; }

        public View deleteSwipeRelative { get; private set; }
        public ImageView deleteImageView { get; private set; }

        /// <summary>
        /// Every layout passed here must contain rootLayout, deleteSwipeRelative and
        /// deleteImageView. FindViewById returns null for a missing id, and these three are used at
        /// once, so a missing one throws during construction; the other lookups may stay null.
        /// </summary>
        public BaseRowTemplate(View itemView, IClickListener clickListener) : base(itemView)
        {
            tvItemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
            ivItemImage2 = itemView.FindViewById<ImageView>(Resource.Id.ivItemImage2);
            vscTv = itemView.FindViewById<TextView>(Resource.Id.vscTv);
            rootLayout = itemView.FindViewById<View>(Resource.Id.rootLayout);
            subRootLayout = itemView.FindViewById<View>(Resource.Id.subRootLayout);
            deleteSwipeRelative = itemView.FindViewById<View>(Resource.Id.deleteSwipeRelative);
            // The swipe-delete area starts hidden on every newly built holder.
            deleteSwipeRelative.Visibility = ViewStates.Gone;
            deleteImageView = itemView.FindViewById<ImageView>(Resource.Id.deleteImageView);
            setDeleteImageResource();
            this.clickListener = clickListener;
            rootLayout.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            ClickedOnRow(v);
        }

        /// <summary>
        /// AdapterPosition is read at tap time, so the listener gets the row's current place in the
        /// adapter. It is NoPosition (-1) while the holder's item is being removed or before
        /// layout.
        /// </summary>
        protected virtual void ClickedOnRow(View v)
        {
            if (clickListener != null)
            {
                clickListener.OnClick(v, AdapterPosition);
            }
        }

        /// <summary>
        /// On versions the check reports above Lollipop, the drawable id is set directly. On older
        /// ones the vector is inflated through VectorDrawableCompat with the application context's
        /// theme and then set as a drawable.
        /// </summary>
        private void setDeleteImageResource()
        {
            if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.Lollipop))
            {
                deleteImageView.SetImageResource(Resource.Drawable.TrashCanSmall);
            }
            else
            {
                var drawable = VectorDrawableCompat.Create(Application.Context.Resources, Resource.Drawable.TrashCanSmall, Application.Context.Theme);
                deleteImageView.SetImageDrawable(drawable);
            }
        }
    }

    /// <summary>
    /// Template for small rows in product and category recyclerViews
    /// </summary>
    public class SmallRowTemplate : BaseRowTemplate
    {
        public TextView tvQuantity { get; private set; }

        public ImageView mivtzaSml { get; private set; }

        public SmallRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            mivtzaSml = itemView.FindViewById<ImageView>(Resource.Id.mivtzaSml);
            tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
        }

        /// <summary>
        /// Only defers to the base, so the tap still reaches the listener.
        /// </summary>
        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }
}
