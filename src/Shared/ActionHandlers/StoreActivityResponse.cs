/*
 * Store-activity response: the shared header plus the activity list.
 */
using System.Collections.Generic;
namespace Shared{
	public class StoreActivityResponse : BaseResponse{
		
		public List<StoreActivity> storeActivities { get; set; }
        
	}
}
