/*
 * Checkout request for the active order, carrying the scanned barcode and the cart number.
 */
namespace Shared{
	public class CheckoutRequest: BaseOrderRequest{
		public string scannedBarcode;
		public int cartNumber;
		public CheckoutRequest (string scannedBarcode,int cartNumber)
		{
			this.scannedBarcode = scannedBarcode;
			this.cartNumber = cartNumber;
		}
    }
}
