/*
 * Response types that share a header carrying status, code, level and message, extended with
 * either an order or an app user.
 */
namespace Shared{
	public class OrderResponse : BaseResponse{
		public SmartOrder order { get; set; }
	}
	
	public class BaseResponse{
		public ResponseHeader header { get; set; }
	}
	
	public class ResponseHeader
	{
		public ResponseStatus status { get; set; }
		/// <summary>
		/// Code and level are nullable, so a header may carry neither.
		/// </summary>
		public int? code { get; set; }
		public ExceptionLevel? level { get; set; }
		public string message { get; set; }
		public string description { get; set; }
	}
	
	public class AppUserResponse : BaseResponse
    {
        public AppUser appUser { get; set; }
    }
}
