namespace com.mivalin.devices.android {

	// The library's resources join the app's ones (Id, Drawable, Color, ...); its own Attribute/Raw/String stay as generated.
	public partial class Resource : global::com.mivalin.android.garvevik.Resource {
	}
}
