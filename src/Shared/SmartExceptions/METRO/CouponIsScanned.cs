/*
 * Error-level exception with code 90001, for a coupon that has already been scanned.
 */
namespace Shared
{
	public class CouponIsScannedSmartException : MetroSmartException{
		public CouponIsScannedSmartException(){
			level = ExceptionLevel.Error;
			code = CouponIsScannedExceptionCode;
		}
	}
}
