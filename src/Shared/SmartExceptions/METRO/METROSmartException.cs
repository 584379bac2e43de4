/*
 * Abstract base for this group of exceptions, defining code 90001 for a scanned coupon.
 */
namespace Shared{
	public abstract class MetroSmartException : SmartException{
		protected static readonly int CouponIsScannedExceptionCode = 90001;
		
		protected MetroSmartException(){}
	}
}
