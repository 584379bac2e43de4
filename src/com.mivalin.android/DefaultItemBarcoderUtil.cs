/*
 * Barcode helper without special handling: no barcode counts as weighted, manual barcodes come
 * back unchanged, and parseBarcode returns null rather than fields.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.android
{
	public class DefaultItemBarcoderUtil : IItemBarcoderUtil
	{
        public bool isWeightedItem(string barcode)
        {
            return false;
        }

        public string ManageManualBarcode(string barcode)
        {
            return barcode;
        }

        public Dictionary<string, string> parseBarcode(string barcode)
        {
            return null;
        }
	}
}
