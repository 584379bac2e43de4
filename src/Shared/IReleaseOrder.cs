/*
 * ReleaseOrderViewModel calls ShowSplashScreen as its last step after releasing the order;
 * SamplingIpChanged is a second hook.
 */
namespace Shared
{
    public interface IReleaseOrder
    {
        void ShowSplashScreen();
        void SamplingIpChanged();
    }
}
