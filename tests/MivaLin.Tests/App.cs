using System;
using System.Linq;
using Android.StandIn;
using MivaLin.Server;
using Shared;
using Symbol.XamarinEMDK.Barcode;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivaLin.Tests
{
	/// <summary>
	/// The app as a user meets it: a fresh process (host, IoC, AppManager) against a fresh backend stand-in on a free
	/// loopback port, whose address is set the way the Settings screen sets it; then started from its launcher.
	/// </summary>
	public sealed class App : IDisposable
	{
		public readonly ServerHandle Server;

		/// <param name="launcher">another of the app's programs to start (its launcher Activity), e.g. the sampling kiosk</param>
		public App(Action<ServerState> arrange = null, Type launcher = null)
		{
			// The backend comes up first so that arrange can seed its state before the app signs
			// in against it.
			Server = ServerHost.StartAsync().GetAwaiter().GetResult();
			arrange?.Invoke(Server.State);
			// The host is reset before the app's static AppManager is replaced. This keeps a
			// previous test's screens and errors from carrying over.
			Host.Reset();
			// AppManager's constructor is not public, so it is created through reflection with
			// nonPublic set to true.
			AppManager.instance = (AppManager)Activator.CreateInstance(typeof(AppManager), true);
			// The address must be set before Launch, because the launcher signs in at once against
			// whatever serverIP holds.
			AppManager.instance.settings.serverIP = Server.BaseUrl;
			// This flag is static. A test that left the app offline would otherwise start the next
			// one offline.
			BaseViewModel.isOffline = false;
			Host.Launch(typeof(com.mivalin.android.core.Setup).Assembly, launcher);
		}

		public string Screen => Host.TopActivity?.GetType().Name;

		public string Dump => Host.Describe(false);

		public string Text(string id) => (Host.Find(id) as Android.Widget.TextView)?.Text;

		/// <summary>The texts of every view with this id on the top screen (e.g. one per list row).</summary>
		public string[] Texts(string id) => Host.ContentOf(Host.TopActivity).Descendants()
			.Where(v => v.Id == ResourceTable.IdOf(id)).OfType<Android.Widget.TextView>().Select(t => t.Text).ToArray();

		public void Tap(string id) => Host.Tap(id);

		public void Type(string id, string text) => Host.Type(id, text);

		public void Answer(string button) => Host.Answer(button);

		public void Back() => Host.Back();

		public void Row(string list, int n) => Host.Row(list, n);

		/// <summary>The device's admin mode: ten quick taps on the version line (on a screen whose nav bar takes them, not the shopping list).</summary>
		public void AdminMode()
		{
			for (int i = 0; i < 10; i++)
				Tap("versionTextView");
		}

		/// <summary>Staff sign in from the drawer of a device in admin mode.</summary>
		public void StaffSignIn(string password)
		{
			Tap("navBtnLayout");
			Tap("adminLoginButton");
			Type("hiddenDialogET", password);
			Tap("dialogOkButton");
		}

		/// <summary>The admin on this device's order: opened from the Tel Aviv dashboard and left for its shopping list.</summary>
		public void StaffOnThisOrder()
		{
			StaffSignIn("1234");
			Row("storeSelectionRecyclerView", 1);
			// The order's row is found by where its id appears among the listed order ids. If the
			// id is not listed, IndexOf gives -1.
			Row("orderListRecyclerView", Array.IndexOf(Texts("orderIdTextView"), AppManager.instance.activeOrder.id.ToString()));
			Tap("menuLayout");
			Row("dotsMenuListView", 0);
			Tap("transactionValidation");
			Assert.Equal("MainActivity", Screen);
		}

		/// <summary>Lets real time pass (for work the app delays on its own threads), then runs what it posted.</summary>
		public void Wait(int millis)
		{
			System.Threading.Thread.Sleep(millis);
			Host.Pump();
		}

		public void Scan(string barcode, ScanDataCollection.LabelType type = ScanDataCollection.LabelType.Code128)
		{
			bool read = false;
			// The scan runs on the host's thread as the device's scanner callback would. It is
			// false when the current screen has no reader enabled.
			Host.Post(() => read = ScanTrigger.Scan(barcode, type));
			Host.Pump();
			Assert.True(read, "the scanner was not reading on " + Screen);
		}

		/// <summary>The text of the open popup (its title and description).</summary>
		public string Popup => string.Join(" ", new[] { "titleTextView", "descriptionTextView" }
			.Select(id => Host.TopDialog?.FindViewById(ResourceTable.IdOf(id)) as Android.Widget.TextView)
			.Where(t => t != null && t.Visibility == Android.Views.ViewStates.Visible).Select(t => t.Text));

		public void Dispose()
		{
			// Errors are checked before Reset, so anything the app logged during this test fails
			// it.
			Assert.Empty(Host.Errors);
			Host.Reset();
			Server.Dispose();
		}
	}
}
