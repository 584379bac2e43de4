namespace Shared
{
    // Item pictures are served by the MivaLin server under /static/images/items/, named by the item's barcode.
    public class ImageURLResolver : IImageURLResolver
    {
        public string GetImageURL(Item item)
        {
            return GetImageUrlFromBarcode(item.barcode);
        }

        /// <summary>
        /// The error DTO supplies its full file name, so no extension is added here.
        /// </summary>
        public string GetImageURL(ItemErrorDto itemError)
        {
            return Configuration.getImagesEndPoint(itemError.imageFullName);
        }

        public string GetImageUrlFromBarcode(string barcode)
        {
            // Barcode "123" yields serverIP + /static/images/items/123.png.
            return Configuration.getImagesEndPoint(barcode + ".png");
        }
    }
}
