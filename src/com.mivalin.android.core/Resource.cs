namespace com.mivalin.android.core
{
    // The app's resource ids (the aapt-generated class of the app project) under this namespace's name; nested classes are inherited.
    public class Resource : global::com.mivalin.android.garvevik.Resource
    {
    }
}
