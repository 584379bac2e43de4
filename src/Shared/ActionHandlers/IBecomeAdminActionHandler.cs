/*
 * Action handler whose Initialize takes the view model, user id, admin password and silent flag.
 */
namespace Shared
{
    public interface IBecomeAdminActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, string appUserId, string adminPass, bool silent);
    }
}
