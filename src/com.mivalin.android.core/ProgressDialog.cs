namespace com.mivalin.android.core
{
    // Imported with `using static` by the row templates and listeners beside it, which call none of its members
    // (the loading indicator is IHud).
    public static class ProgressDialog
    {
    }
}
