/*
 * Three entries of the dots menu: Rescan, Push and SwapDevice.
 */
namespace Shared
{
    public enum DotsMenuComponnent
    {
        Rescan,
        Push,
        SwapDevice
    }
}
