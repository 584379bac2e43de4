/*
 * Request object carrying the user id whose store activities are fetched.
 */
namespace Shared{
	public class StoreActivityRequest{
		public long userId { get; set; }
		public StoreActivityRequest(long userId){
			this.userId = userId;
		}
	}
}
