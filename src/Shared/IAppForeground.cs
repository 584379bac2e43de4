/*
 * Asks whether a package, "mivalin" by default, is in the foreground.
 */
namespace Shared
{
    public interface IAppForeground
    {
        bool IsAppForeground(string package = "mivalin");
    }
}
