/*
 * Five payment operations, each taking MobilePaymentArgs and returning a string: subscriber
 * registration, debit, authorization with debit, authorize-and-capture, and 3-D Secure payment.
 */
namespace Shared
{
    public interface IMobilePaymentService
    {
        string RegisterSubscriber(MobilePaymentArgs mobilePaymentArgs);
        string DebitSubscriber(MobilePaymentArgs mobilePaymentArgs);
        string AuthorizationAndDebitSubscriber(MobilePaymentArgs mobilePaymentArgs);
        string AuthorizeAndCapture(MobilePaymentArgs mobilePaymentArgs);
        string Payment3DSecure(MobilePaymentArgs mobilePaymentArgs);
    }
}
