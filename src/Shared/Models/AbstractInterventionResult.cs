/*
 * Base shape of an intervention result deserialized from the server: an order id and its items,
 * the approval outcome with approver and message, and whether approval is required.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared
{
    public class AbstractInterventionResult
    {
        public long id { get; set; }
        public bool approved { get; set; }
        public String approverId { get; set; }
        public String message { get; set; }
        public long orderId { get; set; }
        public List<Item> items { get; set; }
        public String arguments { get; set; }
        public bool approvalRequired { get; set; }
    }

}
