/*
 * Resolves image URLs for an Item, an ItemErrorDto, or a raw barcode.
 */
namespace Shared
{
    public interface IImageURLResolver
    {
        string GetImageURL(Item item);
        string GetImageURL(ItemErrorDto itemError);
        string GetImageUrlFromBarcode(string barcode);
    }
}
