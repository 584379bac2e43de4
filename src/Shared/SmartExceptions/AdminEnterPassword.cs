/*
 * Info-level SmartException whose code is AdminEnterPasswordExceptionCode, 305.
 */
namespace Shared{
	public class AdminEnterPasswordSmartException : SmartException
	{
		public AdminEnterPasswordSmartException()
		{
			level = ExceptionLevel.Info;
			code = AdminEnterPasswordExceptionCode;
		}
	}
}
