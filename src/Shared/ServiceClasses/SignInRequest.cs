/*
 * Sign-in request with a uuid and a profile, plus an order lookup request by user, store or cart
 * barcode.
 */
namespace Shared{
	public class SignInRequest{
		public string uuid;
		public Profile profile;
		
		public SignInRequest(string uuid, Profile profile)
		{
			this.uuid = uuid;
			this.profile = profile;
			
		}
	}
	
	public class OrderLookupRequest
	{
		public long? userId { get; private set; }
		public long? storeId { get; set; }
		public string cartBarcode { get; set; }
		
		/// <summary>
		/// This form leaves userId null; userId can only be set through the other constructor.
		/// </summary>
		public OrderLookupRequest(){}
		
		public OrderLookupRequest(long userId){
			this.userId = userId;
		}
	}
}
