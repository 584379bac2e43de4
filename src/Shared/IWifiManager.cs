/*
 * Single parameterless Reconnect method that returns nothing.
 */
namespace Shared
{
    public interface IWifiManager
    {
        void Reconnect();
    }
}
