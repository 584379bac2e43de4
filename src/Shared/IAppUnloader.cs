/*
 * Contract with a single parameterless Unload method that returns nothing.
 */
namespace Shared
{
    public interface IAppUnloader
    {
        void Unload();
    }
}
