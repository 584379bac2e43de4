/*
 * A list adapter that shows items requested for intervention, one row per entry of the list handed
 * to the constructor, which is kept by reference. Each row shows the item's name, its barcode and
 * an image loaded by Glide from the item's image URL.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.tools;
using Com.Bumptech.Glide;
using Shared;

//This is the Android specific code for a container adapter to display a list of items requested for intervention

namespace com.mivalin.android.core
{
	//This class is used to attach a new intervention layout to a group of items
	public class InterventionAdapter: BaseAdapter
	{
        com.mivalin.android.core.admin.OperatorInterventionView mContext;
		LayoutInflater mInflater;
	    List<Shared.Item> itemList;
        

        public InterventionAdapter(com.mivalin.android.core.admin.OperatorInterventionView context, List<Shared.Item> dataSource) : base()
		{
			mContext = context;
		    mInflater =context.LayoutInflater;
		    itemList=dataSource;
		}

        #region implemented abstract members of BaseAdapter

        public override int Count
        {
            get { return itemList.Count; }
        }

        /// <summary>
        /// Wraps the managed Item in a Java object so it can be returned through the Android
        /// adapter API.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            Item item = itemList[position];
            return new JavaObjectWrapper<Item> {Obj = item};
        }

        /// <summary>
        /// The position doubles as the row id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call; convertView is not reused.
            View rowView = mInflater.Inflate(Resource.Layout.intervention_item, parent, false);
            TextView itemName = rowView.FindViewById<TextView>(Resource.Id.itemName);
            TextView barcode = rowView.FindViewById<TextView>(Resource.Id.itemBarcode);
            ImageView itemImageView = rowView.FindViewById<ImageView>(Resource.Id.itemImageView);
            

            Item item = itemList[position];

            itemName.Text = item.name;
            barcode.Text = item.barcode;

            int imagesErrorResource = Resource.Drawable.image_missing2;
            // The missing-image drawable is shown both while loading and when the load fails.
            Glide.With((Android.App.Activity)mContext).Load(item.imageUrl).Placeholder(imagesErrorResource).Error(imagesErrorResource).Into(itemImageView);
            return rowView;
        }

        #endregion
    }
}
