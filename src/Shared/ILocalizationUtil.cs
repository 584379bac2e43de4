/*
 * Per-locale hooks: EULA language change, sign-in and cart-scan notifications, font names, and a
 * basket-calculation flag with getter and setter.
 */
namespace Shared
{
    public interface ILocalizationUtil
    {
        void ChangeEulaLanguage();
        void SignInCompleted();
        string GetRegularFontName();
        string GetBoldFontName();
        bool GetNeedsBasketCalculation();
        void SetNeedBasketCalculation(bool needsBasketCalculation);
        void DidScanCart();
    }
}
