/*
 * Covers the drawer and the customer's other screens: order history and invoices, reset, staff
 * push, language, terms, the offline demo, settings, version checks, the charger and the nightly
 * update job. Drawer opens the menu and taps a row by index, so the row constants must match the
 * menu the order shows. OrderWithItems and PaidOrder build orders by scanning and then change
 * their state directly on the server. The update test changes the process time zone through TZ and
 * restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.StandIn;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using MivaLin.Server;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
	// The customer's other screens and the drawer (jobs C-24 to C-36).
	public class DrawerTests
	{
		// drawer rows of an order (orderExistsComponnets): Transaction, Cart, Items, Reset, [PushOrder,] -, Language, History, -, Eula, Offline
		const int Reset = 3, History = 6, Eula = 8, Offline = 9, PushOrder = 4;

		/// <summary>
		/// Row indices count the separators too. History, Eula and Offline are the positions when
		/// the push row is absent, and PushOrder exists only after StaffOnThisOrder.
		/// </summary>
		static void Drawer(App app, int row)
		{
			app.Tap("navBtnLayout");
			app.Row("menuListView", row);
		}

		static Server.Model.Order OrderWithItems(App app)
		{
			// Scans one cart, a milk and a yogurt, 10.10 together. Single fails if the server
			// holds any other order.
			app.Scan("7430000000001743");
			app.Scan("7290000000015");
			app.Scan("7290000000022");
			return app.Server.State.Orders.Single();
		}

		// An order the store's POS took the payment of.
		static Server.Model.Order PaidOrder(App app)
		{
			// The order is pushed first and then paid at the POS, in that order on the server.
			var order = OrderWithItems(app);
			app.Server.State.Push(order.id);
			app.Server.State.PayAtPos(order.id);
			return order;
		}

		[Fact]
		public void MyOrdersListsThePaidOrders()
		{
			using var app = new App();
			var order = PaidOrder(app);
			Drawer(app, History);
			Assert.Equal("HistoricalTransactionsView", app.Screen);
			// History lists the order by its id with its total of 10.10 (6.2 for the milk plus 3.9
			// for the yogurt).
			Assert.Equal(order.id.ToString(), app.Text("historicalTransactionId"));
			Assert.Equal("10.10", app.Text("historicalTransactionAmount"));
		}

		[Fact]
		public void WithoutPaidOrdersMyOrdersSaysSo()
		{
			using var app = new App();
			app.Tap("navBtnLayout");
			// With no order the drawer is shorter, so History is row 2 instead of 6.
			app.Row("menuListView", 2);	// no order: Transaction, Language, History
			Assert.Equal("HistoricalTransactionsView", app.Screen);
			Assert.Equal("No orders yet You have no paid orders.", app.Popup);
		}

		[Fact]
		public void TheInvoiceOfAPaidOrderIsShownAndShared()
		{
			using var app = new App();
			var order = PaidOrder(app);
			Drawer(app, History);
			app.Tap("viewHistoricalTransactionBtn");
			Assert.Equal("InvoiceView", app.Screen);
			Assert.Contains("(image image of", Host.Describe(false));
			app.Tap("shareLayout");
			// Share sends a chooser intent whose inner intent carries the PDF as a stream URI. The
			// file is read from the URI's local path and checked for the PDF header and the order
			// number.
			var share = (Intent)Host.SentIntents.Single(i => i.Action == Intent.ActionChooser).Extras[Intent.ExtraIntent];
			Assert.Equal("application/pdf", share.Type);
			var pdf = File.ReadAllText(new Uri(share.Extras[Intent.ExtraStream].ToString()).LocalPath);
			Assert.StartsWith("%PDF", pdf);
			Assert.Contains("Order " + order.id, pdf);
		}

		[Fact]
		public void AMissingInvoiceGivesItsPopupAndGoesBackToMyOrders()
		{
			using var app = new App();
			PaidOrder(app);
			Drawer(app, History);
			// Clearing the server's orders after the history is shown makes the invoice download
			// fail.
			app.Server.State.Orders.Clear();	// the server no longer has the order's invoice
			app.Tap("viewHistoricalTransactionBtn");
			Assert.Equal("Invoice not available The invoice could not be downloaded.", app.Popup);
			app.Answer("OK");
			Assert.Equal("HistoricalTransactionsView", app.Screen);
		}

		[Fact]
		public void ResetFromTheDrawerReleasesTheOrderOnlyWhenConfirmed()
		{
			using var app = new App();
			var order = OrderWithItems(app);
			Drawer(app, Reset);
			Assert.StartsWith("Start a new order?", app.Popup);
			// Cancel leaves the order InProgress on MainActivity. Only OK cancels it, clears the
			// active order and returns to the cart scan.
			app.Answer("Cancel");
			Assert.Equal("MainActivity", app.Screen);
			Assert.Equal("InProgress", order.status);
			Drawer(app, Reset);
			app.Answer("OK");
			Assert.Equal("Cancelled", order.status);
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Null(AppManager.instance.activeOrder);
		}

		[Fact]
		public void StaffPushesTheOrderToThePos()
		{
			using var app = new App();
			app.AdminMode();
			var order = OrderWithItems(app);
			app.Tap("navBtnLayout");
			// In admin mode the push row stays hidden until StaffOnThisOrder.
			Assert.DoesNotContain("Send order to cashier", app.Dump);
			app.Back();
			app.StaffOnThisOrder();
			Drawer(app, PushOrder);
			Assert.Equal("Order sent The order was sent to the cashier.", app.Popup);
			Assert.True(order.pushed);
		}

		[Fact]
		public void PushingAnOrderWithoutItemsIsRefused()
		{
			using var app = new App();
			app.AdminMode();
			app.Scan("7430000000001743");
			app.StaffOnThisOrder();
			// The order has only a cart and no items, so the push is refused and the order stays
			// unpushed.
			Drawer(app, PushOrder);
			Assert.StartsWith("No items", app.Popup);
			Assert.False(app.Server.State.Orders.Single().pushed);
		}

		[Fact]
		public void TheLanguageChangesTheStringsAndTheDirection()
		{
			using var app = new App();
			OrderWithItems(app);
			app.Tap("navBtnLayout");
			// Language row 1 switches the strings and the window to right-to-left; row 0 brings
			// back the English text and left-to-right.
			app.Row("changeLanguageSpinner", 1);
			Assert.Equal("MainActivity", app.Screen);
			Assert.Equal("סה\"כ", app.Text("titleTextView"));
			Assert.Equal(Android.Views.LayoutDirection.Rtl, Host.TopActivity.Window.DecorView.LayoutDirection);
			app.Tap("navBtnLayout");
			app.Row("changeLanguageSpinner", 0);
			Assert.Equal("Total", app.Text("titleTextView"));
			Assert.Equal(Android.Views.LayoutDirection.Ltr, Host.TopActivity.Window.DecorView.LayoutDirection);
		}

		[Fact]
		public void TheTermsOpenAndCloseInTheDrawer()
		{
			using var app = new App();
			OrderWithItems(app);
			Drawer(app, Eula);
			// The terms page is the English asset, and closing it leaves no top dialog.
			Assert.Contains("file:///android_asset/eula_en.html", Host.Describe(false));
			Assert.Equal("Terms", app.Text("eulaTitle"));
			app.Tap("eulaCloseBtn");
			Assert.Null(Host.TopDialog);
		}

		[Fact]
		public void TheOfflineDemoTakesDemoCartsAndItemsThenGoesBackOnline()
		{
			using var app = new App();
			var order = OrderWithItems(app);
			Drawer(app, Offline);
			// Approving the demo cancels the real order and swaps the registered IAsyncLoader.
			// Demo carts and items then work, while catalogue items are unknown.
			app.Answer("Approve");
			Assert.Equal("Cancelled", order.status);
			Assert.IsType<OfflineAsyncLoader>(Mvx.Resolve<IAsyncLoader>());
			app.Scan("7430000000009743");
			Assert.Equal("MainActivity", app.Screen);
			app.Scan("7290000068169");
			app.Scan("8000270019681");
			Assert.Equal("7.49", app.Text("totalVatIncludedTextView"));
			app.Scan("7290000000022");	// not in the demo catalogue
			Assert.StartsWith("Item not found", app.Popup);
			app.Answer("OK");
			Drawer(app, History);	// the demo has no server for it
			Assert.StartsWith("Not in demo mode", app.Popup);
			app.Answer("OK");
			var history = (HistoricalTransactionsViewModel)((MvxActivity)Host.TopActivity).ViewModel;
			Task<bool> load = null;
			// getHistoricalOrders is called on the UI thread through Post and Pump. Once its popup
			// is answered the task must be complete, so code awaiting it is not left waiting.
			Host.Post(() => load = history.getHistoricalOrders());
			Host.Pump();
			app.Answer("OK");
			Assert.True(load.IsCompleted);	// a demo load ends, so what awaits it goes on
			Drawer(app, Offline);
			// Toggling the demo again restores the server loader and returns to the cart scan,
			// with a single user still on the server.
			app.Answer("Approve");
			Assert.IsType<DemoServerAsyncLoader>(Mvx.Resolve<IAsyncLoader>());
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Single(app.Server.State.Users);
		}

		[Fact]
		public async Task SettingsFromTheDrawerTakeTheStaffPasswordAndSignInAtTheNewServer()
		{
			using var app = new App();
			await using var other = await ServerHost.StartAsync();
			app.Tap("settingsButton");
			// The wrong password keeps the dialog open; 1234 opens the settings screen.
			app.Type("hiddenDialogET", "0000");
			app.Tap("dialogOkButton");
			Assert.StartsWith("Wrong password", app.Popup);
			app.Type("hiddenDialogET", "1234");
			app.Tap("dialogOkButton");
			Assert.Equal("SettingsActivity", app.Screen);
			// Row 2 of the server list fills in its preset address, which is then overwritten with
			// the other server's address.
			app.Row("serverSpinner", 2);
			Assert.Equal("http://127.0.0.1:8082", app.Text("serverIpEditText"));
			app.Type("serverIpEditText", other.BaseUrl);
			app.Tap("saveButton");
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Equal(other.BaseUrl, AppManager.instance.settings.serverIP);
			// Saving signs in at the new server, which is the one that gets the user.
			Assert.Single(other.State.Users);
		}

		[Fact]
		public void TooOldAVersionLeadsToTheUpdateScreen()
		{
			// A minimum version above this app's version stops sign-in: after the popup the market
			// screen shows, and no user is created.
			using var app = new App(s => s.MinClientVersion = "2.0");
			Assert.StartsWith("Please update the app", app.Popup);
			app.Answer("OK");
			Assert.Equal("MarketView", app.Screen);
			Assert.Empty(app.Server.State.Users);
		}

		[Fact]
		public void TheCartScreenClosesOnADoubleBack()
		{
			using var app = new App();
			app.Back();
			Assert.Equal("ScanCartActivity", app.Screen);
			// The first back only shows a toast; the second one closes the app.
			Assert.Contains("Press back again to exit", Host.Toasts);
			app.Back();
			Assert.Null(app.Screen);
		}

		[Fact]
		public void DockingOnTheChargerReleasesTheOrderAndReturnsToTheSplash()
		{
			using var app = new App();
			var order = OrderWithItems(app);
			// what the device's charger listener does when docked (the registered DummyChargerListener never does)
			Host.Post(() => Mvx.Resolve<IChargerListener>().OnEntered?.Invoke(null, EventArgs.Empty));
			Host.Pump();
			Assert.Equal("Cancelled", order.status);
			Assert.Equal("ScanCartActivity", app.Screen);
		}

		[Fact]
		public async Task TheNightlyJobDownloadsTheUpdateInItsWindowOnly()
		{
			using var app = new App();
			await using var downloads = await ServerHost.StartAsync(8081);	// the apkLink resource's server
			var apk = new Java.IO.File("/storage/emulated/0/Download/Mivalin.apk").AbsolutePath;
			// Any earlier download is deleted, so the later check sees only this run's file.
			File.Delete(apk);
			try
			{
				LocalHour(12);
				// At noon, job 1 downloads nothing.
				Host.RunJob(1);
				Assert.False(File.Exists(apk));
				// The hour is 3 before half past and 2 after. Either way the job must now save the
				// same bytes the server serves and leave no loading indicator.
				LocalHour(DateTime.UtcNow.Minute < 30 ? 3 : 2);
				Host.RunJob(1);
				Assert.Equal(await new System.Net.Http.HttpClient().GetByteArrayAsync(downloads.BaseUrl + "/mivalin.apk"), File.ReadAllBytes(apk));
				Assert.Null(Host.Loading);
			}
			finally
			{
				// Clearing TZ and the cached zone data here keeps the changed zone out of the
				// other tests.
				Environment.SetEnvironmentVariable("TZ", null);
				TimeZoneInfo.ClearCachedData();
			}
		}

		// The device's time zone set so that its clock shows this hour (the minutes as they are).
		static void LocalHour(int hour)
		{
			// The offset is the hours to add to UTC, kept within -12..11. With UTC at 22 and a
			// target hour of 2, (2 - 22 + 36) % 24 - 12 = 4. Etc/GMT names carry the opposite
			// sign, so this becomes Etc/GMT-4, which is UTC+4 and shows 2:00. ClearCachedData
			// makes the local zone be read again.
			int offset = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
			Environment.SetEnvironmentVariable("TZ", offset == 0 ? "Etc/GMT" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
			TimeZoneInfo.ClearCachedData();
		}
	}
}
