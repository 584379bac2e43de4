/*
 * Summary of a SmartOrder, copied field by field, used to classify the order into a filter status
 * and to sort orders by that status. GetFilterStatus combines two checks with the raw order
 * status. The first is whether any intervention result needs approval; the second is whether an
 * in-progress order has validation failure details. CompareTo ranks by filter status and falls
 * back to OrderStatus order.
 */
using System.Collections.Generic;

namespace Shared
{
    public class OrderHeaderType: System.IComparable
    {
        public long id { set; get; }
        public OrderStatus status { get; set; }
        public double totalPrice { get; set; }
        public int totalItems { get; set; }
        public Validation validation { get; set; }
        public List<AbstractInterventionResult> interventionResults { set; get; }

        public bool isActive { get; set; } = false;

        public OrderHeaderType()
        {
        }
        /// <summary>
        /// Copies references from the order, which must not be null; the intervention result list
        /// is shared with it.
        /// </summary>
        public OrderHeaderType(SmartOrder order)
        {
            id = order.id;
            status = order.status;
            totalPrice = order.totalPrice;
            totalItems = order.totalItems;
            validation = order.validation;
            interventionResults = order.interventionResults;
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        // Comment : Business Logic code to inspect if a result requires approval
        public bool CheckInterventionResult()
        {
            // Approval is only considered for orders that are not Paid, Expired, Cancelled or
            // Pending. A null list means no approval is needed.
            if (interventionResults == null)
            {
                return false;
            }

            if(status == OrderStatus.Paid)
            {
                return false;
            }

            if (status == OrderStatus.Expired)
            {
                return false;
            }

            if (status == OrderStatus.Cancelled)
            {
                return false;
            }

            if (status == OrderStatus.Pending)
            {
                return false;
            }

            // The first result needing approval returns true. An empty list returns false.
            foreach(AbstractInterventionResult result in interventionResults)
            {
                if(result.approvalRequired)
                {
                    return true;
                }
            }

            return false;

        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        // Comment : Business Logic code
        private bool CheckFailureValidations()
        {
            // A validation failure counts only for an InProgress order whose validation has at
            // least one detail entry.
            if(status != OrderStatus.InProgress)
            {
                return false;
            }

            if (validation == null)
            {
                return false;
            }

            if (validation.details == null)
            {
                return false;
            }
            // An empty details array means no failure.
            if (validation.details.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The rank order is PendingApproval, FailedValidation, InProgress, Validated,
        /// PendingPayment, Paid, then Cancelled. For example, a Paid order compared with a
        /// Validated order that has an approval-required result returns 1 at the second check, so
        /// the Paid order sorts after.
        /// </summary>
        public int CompareTo(object obj)
        {
            // A null argument counts as equal instead of throwing.
            if (obj == null)
            {
                return 0;
            }
            // The argument must be an OrderHeaderType. Any other type gives null here, and the
            // next line then dereferences it.
            var inputObject = obj as OrderHeaderType;

            if(GetFilterStatus() == OrderFilterStatus.PendingApproval && inputObject.GetFilterStatus() != OrderFilterStatus.PendingApproval)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.PendingApproval && GetFilterStatus() != OrderFilterStatus.PendingApproval)
            {
                return 1;
            }

            if (GetFilterStatus() == OrderFilterStatus.FailedValidation && inputObject.GetFilterStatus() != OrderFilterStatus.FailedValidation)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.FailedValidation && GetFilterStatus() != OrderFilterStatus.FailedValidation)
            {
                return 1;
            }

            if (GetFilterStatus() == OrderFilterStatus.InProgress && inputObject.GetFilterStatus() != OrderFilterStatus.InProgress)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.InProgress && GetFilterStatus() != OrderFilterStatus.InProgress)
            {
                return 1;
            }

            if (GetFilterStatus() == OrderFilterStatus.Validated && inputObject.GetFilterStatus() != OrderFilterStatus.Validated)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.Validated && GetFilterStatus() != OrderFilterStatus.Validated)
            {
                return 1;
            }

            if (GetFilterStatus() == OrderFilterStatus.PendingPayment && inputObject.GetFilterStatus() != OrderFilterStatus.PendingPayment)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.PendingPayment && GetFilterStatus() != OrderFilterStatus.PendingPayment)
            {
                return 1;
            }

            if (GetFilterStatus() == OrderFilterStatus.Paid && inputObject.GetFilterStatus() != OrderFilterStatus.Paid)
            {
                return -1;
            }

            if (inputObject.GetFilterStatus() == OrderFilterStatus.Paid && GetFilterStatus() != OrderFilterStatus.Paid)
            {
                return 1;
            }
            
            // Reached whenever both sides share a filter status, for example an Expired and a
            // Cancelled order that both map to Cancelled. Their raw statuses then decide by enum
            // order.
            return status.CompareTo(inputObject.status);
        }

        /// <summary>
        /// Both checks are recomputed on each call, and CompareTo calls this many times per
        /// comparison. Approval wins over a failed validation, which wins over the plain status
        /// mapping. For example, an InProgress order with failure details and no approval-required
        /// result maps to FailedValidation. A Validated order with an approval-required result maps
        /// to PendingApproval.
        /// </summary>
        public OrderFilterStatus GetFilterStatus()
        {
            // Cancelled is the fallback for any status not matched below, such as Expired.
            var returnStatus = OrderFilterStatus.Cancelled; // Default Status is CANCELLED

            var approvalRequired = CheckInterventionResult();

            var validationFailed = CheckFailureValidations();

            if(approvalRequired == true)
            {
                returnStatus = OrderFilterStatus.PendingApproval;
            }
            else if(validationFailed == true)
            {
                returnStatus = OrderFilterStatus.FailedValidation;
            }
            else if(status == OrderStatus.InProgress)
            {
                returnStatus = OrderFilterStatus.InProgress;
            }
            else if (status == OrderStatus.Validated)
            {
                returnStatus = OrderFilterStatus.Validated;
            }
            else if (status == OrderStatus.Pending)
            {
                returnStatus = OrderFilterStatus.PendingPayment;
            }
            else if (status == OrderStatus.Paid)
            {
                returnStatus = OrderFilterStatus.Paid;
            }
            
            return returnStatus;
        }
    }
}
