/*
 * Warning-level SmartException set to code 308, AdminGoBackExceptionCode.
 */
namespace Shared{
	public class AdminGoBackSmartException : SmartException
	{
		public AdminGoBackSmartException()
		{
			level = ExceptionLevel.Warning;
			code = AdminGoBackExceptionCode;
		}
	}
}
