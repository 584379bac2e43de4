// Stands in for Glide (Com.Bumptech.Glide, image loading): the image view shows the placeholder and keeps the URL it was asked to load; nothing is downloaded.
using Android.Content;
using Android.Widget;

namespace Com.Bumptech.Glide
{
	public class Glide : Java.Lang.Object
	{
		/// <summary>
		/// The context is ignored here; Glide ties each request to that context's lifecycle.
		/// </summary>
		public static RequestManager With(Context context) => new RequestManager();
	}

	public class RequestManager : Java.Lang.Object
	{
		public RequestBuilder Load(string url) => new RequestBuilder(url);
	}

	public class RequestBuilder : Java.Lang.Object
	{
		readonly string url;
		int placeholder, error;

		internal RequestBuilder(string url) { this.url = url; }

		public RequestBuilder Placeholder(int resourceId) { placeholder = resourceId; return this; }

		public RequestBuilder Error(int resourceId) { error = resourceId; return this; }

		public void Into(ImageView view)
		{
			view.SetImageResource(string.IsNullOrEmpty(url) ? error : placeholder);
			view.ImageUrl = url;
		}
	}
}
