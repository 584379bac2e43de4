/*
 * The view model's HTML is loaded into a WebView. After the first page load ends, the ID3D input
 * is looked up in that same HTML and its value goes to payTransaction.
 */
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Webkit;
using HtmlAgilityPack;
using Shared;

namespace com.mivalin.android.core
{
    // Shows the card provider's 3-D Secure page; once it has loaded, its ID3D token pays.
    [Activity(Label = "Payment3DSecureView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Payment3DSecureView : BaseView<Payment3DSecureViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.mp_3d_secure_view);

            WebView webView = FindViewById<WebView>(Resource.Id.dddWebView);
            webView.SetWebViewClient(new DddSecureClient(this));
            webView.LoadDataWithBaseURL(null, ViewModel.Html, "text/html", "utf-8", null);
        }

        class DddSecureClient : WebViewClient
        {
            private Payment3DSecureView view;
            /// <summary>
            /// OnPageFinished can fire more than once, for example on redirects. This flag makes
            /// payTransaction run at most once per client.
            /// </summary>
            private bool paid;

            public DddSecureClient(Payment3DSecureView view)
            {
                this.view = view;
            }

            public override void OnPageFinished(WebView webView, string url)
            {
                if (paid)
                    return;
                paid = true;
                var document = new HtmlDocument();
                // The token comes from the stored Html string, not from the page the WebView ends
                // on, so navigation after loading does not change it.
                document.LoadHtml(view.ViewModel.Html);
                var id3d = document.DocumentNode.Descendants("input").FirstOrDefault(node => node.GetAttributeValue("name", "") == "ID3D");
                // If no input is named ID3D, payTransaction receives null.
                view.ViewModel.payTransaction(id3d?.GetAttributeValue("value", null));
            }
        }
    }
}
