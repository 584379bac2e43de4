/*
 * Holds the error for one item, with an image name that is turned into a file name and a URL
 * resolved through the IoC container. Equality and hashing use only the barcode.
 */
using Cirrious.CrossCore;
using System;

namespace Shared
{
    public class ItemErrorDto
    {
        public string barcode { get; set; }
        public string error { get; set; }
        public string description { get; set; }
        public string imageName { get; set; }
        public Int32 errorCode { get; set; }
        public string imageFullName
        {
            // For an imageName of "cart" this gives "cart.png". A null name gives ".png".
            get { return imageName + ".png"; }
        }
        public string imageUrl
        {
            get
            {
                // IImageURLResolver is resolved on every read, so a resolver must be registered
                // with Mvx before this property is bound.
                IImageURLResolver imageUrlResolver = Mvx.Resolve<IImageURLResolver>();
                return imageUrlResolver.GetImageURL(this);
            }
        }
        public override bool Equals(System.Object obj)
        {

            var itemError = obj as ItemErrorDto;

            // Two records with the same barcode are equal even when their error details differ.
            // Two records with null barcodes also match.
            return itemError != null && itemError.barcode == this.barcode;
        }

        public override int GetHashCode()
        {
            // A null barcode hashes to 0, which stays consistent with Equals treating null
            // barcodes as equal.
            return barcode == null ? 0 : barcode.GetHashCode();
        }
    }
}
