/*
 * Gives the concrete holder classes for each row kind. Regular and weighted small rows build on
 * SmallRowTemplate, and regular and weighted large rows, with or without tags, build on
 * LargeRowTemplate or TagsRowTemplate. Each constructor calls its base first and then finds the
 * extra views its layout carries, and each ClickedOnRow override only passes the tap to the base.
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
    /// Adds no views of its own; it gives small regular rows a distinct holder type over the
    /// SmallRowTemplate lookups.
    /// </summary>
    public class RegularRowTemplate : SmallRowTemplate
    {
        public RegularRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
        }

        /// <summary>
        /// A row kind that needs its own tap handling can add it in its override, keeping the base
        /// call, because the base call is what reports the tap to the listener.
        /// </summary>
        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }


    public class WeightedRowTemplate : SmallRowTemplate
    {
        /// <summary>
        /// Label for the weight unit; it stays null if the layout has no WeightUnit id.
        /// </summary>
        public TextView WeightUnit { get; private set; }

        public WeightedRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            WeightUnit = itemView.FindViewById<TextView>(Resource.Id.WeightUnit);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }


    /// <summary>
    /// Large row with add and delete buttons and an arrow. This class only finds the buttons and
    /// sets no listeners on them.
    /// </summary>
    public class LargeRegularRowTemplate : LargeRowTemplate
    {
        public ImageButton ibDeleteButton { get; private set; }
        public ImageButton ibAddButton { get; private set; }
        public ImageView arrow { get; private set; }

        public LargeRegularRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            ibDeleteButton = itemView.FindViewById<ImageButton>(Resource.Id.ibDeleteButton);
            ibAddButton = itemView.FindViewById<ImageButton>(Resource.Id.ibAddButton);
            arrow = itemView.FindViewById<ImageView>(Resource.Id.arrow);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }


    /// <summary>
    /// Same extra lookup as WeightedRowTemplate, but on top of the large-row image and price views.
    /// </summary>
    public class LargeWeightedRowTemplate : LargeRowTemplate
    {
        public TextView WeightUnit { get; private set; }

        public LargeWeightedRowTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            WeightUnit = itemView.FindViewById<TextView>(Resource.Id.WeightUnit);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }


    /// <summary>
    /// Derives from TagsRowTemplate rather than LargeRegularRowTemplate. The button, arrow and
    /// indicator lookups are therefore repeated here to combine them with the tag views.
    /// </summary>
    public class LargeRegularRowWithTagsTemplate : TagsRowTemplate
    {
        public ImageButton ibDeleteButton { get; private set; }
        public ImageButton ibAddButton { get; private set; }
        public ImageView arrow { get; private set; }
        public TextView indicator { get; private set; }

        public LargeRegularRowWithTagsTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            ibDeleteButton = itemView.FindViewById<ImageButton>(Resource.Id.ibDeleteButton);
            ibAddButton = itemView.FindViewById<ImageButton>(Resource.Id.ibAddButton);
            arrow = itemView.FindViewById<ImageView>(Resource.Id.arrow);
            // The indicator is looked up only in the two tagged variants.
            indicator = itemView.FindViewById<TextView>(Resource.Id.indicator);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }

    /// <summary>
    /// Weighted counterpart of the tagged regular row. It keeps the tag views and adds the weight
    /// unit, the two separator labels and the indicator.
    /// </summary>
    public class LargeWeightedRowWithTagsTemplate : TagsRowTemplate
    {
        public TextView WeightUnit { get; private set; }
        public TextView seperatorLeft { get; private set; }
        public TextView seperatorRight { get; private set; }
        public TextView indicator { get; private set; }

        public LargeWeightedRowWithTagsTemplate(View itemView, IClickListener clickListener) : base(itemView, clickListener)
        {
            WeightUnit = itemView.FindViewById<TextView>(Resource.Id.WeightUnit);
            seperatorLeft = itemView.FindViewById<TextView>(Resource.Id.seperatorLeft);
            seperatorRight = itemView.FindViewById<TextView>(Resource.Id.seperatorRight);
            indicator = itemView.FindViewById<TextView>(Resource.Id.indicator);
        }

        protected override void ClickedOnRow(View v)
        {
            base.ClickedOnRow(v);
        }
    }
}
