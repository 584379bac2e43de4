/*
 * Show takes an optional title, empty by default; SetTitle changes it and Hide removes the
 * display.
 */
namespace Shared
{
    public interface IHud
    {
        void Show(string title = "");
        void SetTitle(string title);
        void Hide();
    }
}
