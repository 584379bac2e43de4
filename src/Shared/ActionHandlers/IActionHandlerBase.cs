/*
 * Base contract for action handlers: one asynchronous ExecuteAsync returning a string.
 */
using System.Threading.Tasks;

namespace Shared
{
    public interface IActionHandlerBase
    {
        Task<string> ExecuteAsync();
    }
}
