/*
 * Loads a URL with an object argument, handing bytes and a bool to the response or error callback.
 */
using System;
using System.Threading.Tasks;

namespace Shared
{
    public interface IAsyncLoader
    {
        Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null);
    }
}
