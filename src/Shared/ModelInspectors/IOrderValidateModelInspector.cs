/*
 * Holds one SmartOrder through a settable Order property for order validation.
 */
namespace Shared
{
    public interface IOrderValidateModelInspector
    {
        SmartOrder Order { get; set; }
    }
}
