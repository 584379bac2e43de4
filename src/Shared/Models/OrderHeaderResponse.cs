/*
 * JSON body of the order header lookup; orders holds the returned headers.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OrderHeaderResponse : BaseResponse
    {
        public List<OrderHeaderType> orders { get; set; }
    }
}
