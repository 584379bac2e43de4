/*
 * Error-level SmartException set to code 309, AdminItemNotFoundExceptionCode.
 */
namespace Shared{
	public class AdminItemNotFoundSmartException : SmartException
	{
		public AdminItemNotFoundSmartException()
		{
			level = ExceptionLevel.Error;
			code = AdminItemNotFoundExceptionCode;
		}
	}
}
