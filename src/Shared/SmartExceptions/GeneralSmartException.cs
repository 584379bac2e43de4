/*
 * Generic error-level exception with code 80001, kept private to this class.
 */
namespace Shared{
	public class GeneralSmartException : SmartException
	{
		private static int GeneralErrorExceptionCode = 80001;


		public GeneralSmartException(){
			level = ExceptionLevel.Error;
			code = GeneralErrorExceptionCode;
		}

	}
}
