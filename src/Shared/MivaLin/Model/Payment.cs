/*
 * Internal data holder tying an order id to its paymentAuthNo, paymentToken and amount; the
 * constructor fills all four, and each stays settable afterwards.
 */
namespace Shared.MivaLin.Model
{
    class Payment
    {
        public long orderId { get; set; }

        public string paymentAuthNo { get; set; }

        public string paymentToken { get; set; }

        public double amount { get; set; }

        public Payment(long orderId,string paymentAuthNo,string paymentToken,double amount)
        {
            this.orderId = orderId;
            this.paymentAuthNo = paymentAuthNo;
            this.paymentToken = paymentToken;
            this.amount = amount;
        }
    }
}
