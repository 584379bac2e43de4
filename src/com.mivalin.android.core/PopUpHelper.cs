namespace com.mivalin.android.core
{
    // Imported with `using static` by ScanCartActivity, which calls none of its members.
    public static class PopUpHelper
    {
    }
}
