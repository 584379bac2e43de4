/*
 * Row models for the admin order list: a title row with item count and total price, a status row
 * holding an OrderFilterStatus, and a failed-validation row. The failed row adds the attempt count
 * and the signed weight difference. Its status defaults to FailedValidation, which selects the
 * failed styling.
 */
using Shared;

namespace com.mivalin.android.core
{

    public class AdminOrderTitleModel : AdminOrderBaseModel 
    { 
        public int totalItemNumber;
        public double totalItemPrice;
        public AdminOrderTitleModel(int totalItemNumber, double totalItemPrice)
        {
            this.totalItemNumber = totalItemNumber;
            this.totalItemPrice = totalItemPrice;
        }
    }

    public class AdminOrderStatusModel : AdminOrderBaseModel 
    {
        public OrderFilterStatus status;
        public AdminOrderStatusModel(OrderFilterStatus status)
        {
            this.status = status; 
        }
    }

        public class AdminOrderStatusFailedModel : AdminOrderStatusModel {

        public int failedAttemptNum;
        public double overUnder;

        public AdminOrderStatusFailedModel(int failedAttemptNum, double overUnder, OrderFilterStatus status = OrderFilterStatus.FailedValidation ) : base(status)
        {
            this.failedAttemptNum = failedAttemptNum;
            this.overUnder = overUnder;

        }
    }
}
