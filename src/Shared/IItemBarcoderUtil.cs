/*
 * Barcode helpers: a weighted-item check, manual barcode handling, and parsing into string
 * key-value pairs.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IItemBarcoderUtil
    {
        bool isWeightedItem(string barcode);
        string ManageManualBarcode(string barcode);
        Dictionary<string, string> parseBarcode(string barcode);
    }
}
