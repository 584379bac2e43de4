/*
 * Holds one SmartOrder through a settable Order property for order recovery.
 */
namespace Shared
{
    public interface IOrderRecoveryModelInspector
    {
        SmartOrder Order { get; set; }
    }
}
