// A stand-in for the Android host: a web view keeps the URL it was given and, as the page
// "finishes loading" on the main thread, tells its client; it renders nothing.
using System;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebView : ViewGroup
	{
		WebViewClient client;

		public WebView(Context context) : base(context) { }
		public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public WebSettings Settings { get; } = new WebSettings();

		public string Url { get; private set; }

		public bool HorizontalScrollBarEnabled { get; set; } = true;

		public bool VerticalScrollBarEnabled { get; set; } = true;

		public void SetScrollContainer(bool isScrollContainer) { }

		public void SetWebViewClient(WebViewClient client) { this.client = client; }

		public void LoadUrl(string url)
		{
			Url = url;
			var c = client;
			Host.Post(() => c?.OnPageFinished(this, url));
		}

		/// <summary>Shows the page given as text: its base URL (or about:blank) is the URL the client is told.</summary>
		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			LoadUrl(baseUrl ?? "about:blank");
		}

		internal override string DescribedText() => Url;
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool BuiltInZoomControls { get; set; }

		public void SetRenderPriority(RenderPriority priority) { }

		public enum RenderPriority
		{
			Normal = 0,
			High = 1,
			Low = 2
		}
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageFinished(WebView view, string url) { }
	}
}
