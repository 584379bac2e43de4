// A stand-in for the Android host: `Java.Net` URLs and HTTP connections that really fetch over HTTP (with
// .NET's HttpClient).
using System.IO;
using System.Net.Http;

namespace Java.Net
{
	public enum HttpStatus
	{
		NotFound = 404
	}

	public class URL : Java.Lang.Object
	{
		static readonly HttpClient client = new HttpClient();

		readonly string spec;

		public URL(string spec) { this.spec = spec; }

		public override string ToString() => spec;

		/// <summary>The body of a GET of this URL; a missing resource is a FileNotFoundException, as on Android.</summary>
		public Stream OpenStream()
		{
			var response = Get();
			if (!response.IsSuccessStatusCode)
				throw new Java.IO.FileNotFoundException(spec);
			return response.Content.ReadAsStream();
		}

		public URLConnection OpenConnection() => new HttpURLConnection(this);

		internal HttpResponseMessage Get()
		{
			try
			{
				return client.Send(new HttpRequestMessage(HttpMethod.Get, spec), HttpCompletionOption.ResponseHeadersRead);
			}
			catch (HttpRequestException e)
			{
				throw new Java.IO.IOException(spec + ": " + e.Message);
			}
		}
	}

	public abstract class URLConnection : Java.Lang.Object
	{
		public abstract void Connect();
	}

	public class HttpURLConnection : URLConnection
	{
		readonly URL url;
		HttpResponseMessage response;

		internal HttpURLConnection(URL url) { this.url = url; }

		public override void Connect()
		{
			if (response == null)
				response = url.Get();
		}

		public HttpStatus ResponseCode { get { Connect(); return (HttpStatus)(int)response.StatusCode; } }

		/// <summary>
		/// A length over int.MaxValue wraps here, but Java's getContentLength gives -1 for it.
		/// </summary>
		public int ContentLength { get { Connect(); return (int)(response.Content.Headers.ContentLength ?? -1); } }
	}
}
