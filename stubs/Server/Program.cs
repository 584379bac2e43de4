// Stands in for the MivaLin backend: starts it on 127.0.0.1, from the command line
// (dotnet run --project stubs/Server -- --port 8081, or --urls http://127.0.0.1:8081) or in-process (ServerHost.StartAsync).
namespace MivaLin.Server
{
	public static class ServerHost
	{
		// Port 0 picks a free loopback port; the data file defaults to data.json beside the server.
		// A state given (one a stopped server had) is served again: the backend restarts with its data, as on its database.
		public static async Task<ServerHandle> StartAsync(int port = 0, string dataFile = null, ServerState kept = null)
		{
			var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			var app = builder.Build();
			var state = kept ?? ServerState.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
			Endpoints.Map(app, state);
			await app.StartAsync();
			return new ServerHandle(app, state);
		}
	}

	public sealed class ServerHandle : IAsyncDisposable, IDisposable
	{
		public readonly WebApplication App;
		public readonly ServerState State;
		public readonly string BaseUrl;		// http://127.0.0.1:<port>, what the app's Settings.serverIP takes
		public int Port => new Uri(BaseUrl).Port;

		public ServerHandle(WebApplication app, ServerState state)
		{
			App = app;
			State = state;
			BaseUrl = app.Urls.First().TrimEnd('/');
		}

		public Task StopAsync() => App.StopAsync();
		public async ValueTask DisposeAsync() => await App.DisposeAsync();
		public void Dispose() => DisposeAsync().AsTask().GetAwaiter().GetResult();
	}

	public static class Program
	{
		public static async Task Main(string[] args)
		{
			int port = 8081;
			for (int i = 0; i < args.Length; i++)
			{
				var (name, value) = args[i].Contains('=') ? (args[i][..args[i].IndexOf('=')], args[i][(args[i].IndexOf('=') + 1)..]) : (args[i], i + 1 < args.Length ? args[i + 1] : "");
				if (name == "--port")
					port = int.Parse(value);
				else if (name == "--urls")
					port = new Uri(value.Split(';')[0].Replace("*", "localhost").Replace("+", "localhost")).Port;
			}
			await using var server = await ServerHost.StartAsync(port);
			Console.WriteLine("MivaLin backend stand-in listening on " + server.BaseUrl);
			await server.App.WaitForShutdownAsync();
		}
	}
}
