/*
 * Checkout response shape: the resulting order, plus checkout data with the container barcode,
 * items, and which content was or was not scanned.
 */
using System;
using System.Collections.Generic;

namespace Shared{
	public class CheckoutResponse{
		public SmartOrder smartOrder;
		public OrderContentData checkoutData;
	}
	
	
	public class OrderContentData{
		public string version { get; set; }
		public string containerBarcode { get; set; }
		public ContentBarcodeInfo orderInfo { get; set; }
		public List<ScannedItem> items { get; set; }
		public List<ContentBarcodeInfo> scannedContent { get; set; }
		public List<ContentBarcodeInfo>unScannedContent { get; set; }
		public DateTime timeStamp { get; set; }
	}
	public class ContentBarcodeInfo
	{
        /// <summary>
        /// The extra attributes are kept as a single raw string.
        /// </summary>
        public String additionalAttributes { get; set; }
    }

}
