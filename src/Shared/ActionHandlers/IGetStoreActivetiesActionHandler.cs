/*
 * Action handler whose Initialize takes a user id, the view model and a silent flag.
 */
namespace Shared
{
    public interface IGetStoreActivetiesActionHandler : IActionHandlerBase
    {
        void Initialize(long userId, BaseViewModel viewModel, bool silent);
    }
}
