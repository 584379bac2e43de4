/*
 * Holds the SmartOrder for wave scanning and a settable count of validated carts.
 */
namespace Shared
{
    public interface IScanWaveModelInspector
    {
        SmartOrder Order { get; set; }
        int CartsValidated { get; set; }
    }
}
