/*
 * Error-level SmartException set to code 307, AdminWrongPasswordExceptionCode.
 */
namespace Shared{
	public class AdminWrongPasswordSmartException : SmartException
	{
		public AdminWrongPasswordSmartException()
		{
			level = ExceptionLevel.Error;
			code = AdminWrongPasswordExceptionCode;
		}
	}
}
