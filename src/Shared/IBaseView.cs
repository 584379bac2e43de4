/*
 * Empty generic marker interface, parameterized by a view model type.
 */
namespace Shared
{
    public interface IBaseView<TViewModel>
    {
    }
}
