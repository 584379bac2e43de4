/*
 * Error-level permission exception with code 70001, for when camera access is required.
 */
namespace Shared{
	public class CameraPermissionRequiredSmartException : PermissionSmartException
    {
        public CameraPermissionRequiredSmartException()
        {
            level = ExceptionLevel.Error;
            code = CameraPermissionRequiredExceptionCode;
        }
    }
}
