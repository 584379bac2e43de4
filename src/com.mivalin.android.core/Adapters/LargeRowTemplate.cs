/*
 * Defines holders for large product and category rows. LargeRowTemplate adds the item image and
 * price views to the base lookups. TagsRowTemplate adds promotion and deposit views, a tag
 * container and flags recording which tags were added; clicks still travel through
 * BaseRowTemplate.ClickedOnRow to the shared listener.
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
    /// Template for regular rows in category and product recyclers
    /// </summary>
    public class LargeRowTemplate : BaseRowTemplate
    {
        /// <summary>
        /// Image of the product (or category)
        /// </summary>
        public ImageView imageView1 { get; private set; }

        /// <summary>
        /// The price fields are typed as CurrencyTextView, so the row layout must declare that
        /// widget for these ids for the typed lookup to succeed.
        /// </summary>
        public CurrencyTextView tvItemPrice { get; private set; }
        public TextView tvPricePerUnit { get; private set; }
        public CurrencyTextView tvItemPrice2 { get; private set; }
        /// <summary>
        /// Looked up as a plain View, so only View members such as visibility are available without
        /// a cast.
        /// </summary>
        public View tvQuantity2 { get; private set; }

        public LargeRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            imageView1 = itemView.FindViewById<ImageView>(Resource.Id.imageView1);
            tvItemPrice = itemView.FindViewById<CurrencyTextView>(Resource.Id.tvItemPrice);
            tvPricePerUnit = itemView.FindViewById<TextView>(Resource.Id.tvPricePerUnit);
            tvItemPrice2 = itemView.FindViewById<CurrencyTextView>(Resource.Id.tvItemPrice2);
            tvQuantity2 = itemView.FindViewById<View>(Resource.Id.tvQuantity2);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }


    public class TagsRowTemplate : LargeRowTemplate
    {
        public TextView promoTextTv { get; private set; }
        public TextView depositText { get; private set; }
        public CurrencyTextView depositAmount { get; private set; }
        public LinearLayout tagsLayout { get; private set; }

        /// <summary>
        /// These are mutable per-holder flags. RecyclerView reuses a holder for other positions, so
        /// a flag set while binding one item stays true for the next item bound to the same holder
        /// unless it is reset.
        /// </summary>
        public bool DidAddDepositTag { get; set; }
        public bool DidAddPromotionTag { get; set; }
        public bool DidAddSecurityTag { get; set; }
        public bool DidAddAgeRestrictionTag { get; set; }

        /// <summary>
        /// Calls the LargeRowTemplate constructor first, so the base and large-row lookups are done
        /// before the tag views are found. Any missing tag id leaves its property null.
        /// </summary>
        public TagsRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            promoTextTv = itemView.FindViewById<TextView>(Resource.Id.promoTextTv);
            depositText = itemView.FindViewById<TextView>(Resource.Id.depositText);
            depositAmount = itemView.FindViewById<CurrencyTextView>(Resource.Id.depositAmount);
            tagsLayout = itemView.FindViewById<LinearLayout>(Resource.Id.tagsLayout);
        }

        /// <summary>
        /// Only defers to the base, so the tap reaches the listener.
        /// </summary>
        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }

}
