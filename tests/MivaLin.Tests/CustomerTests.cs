/*
 * Drives the customer app end to end against a local server through App and Host, and checks both
 * the screens and the server's State after each step. Shopping signs in, scans the first cart so
 * an order opens, and then scans items. Names reads the item names back from the list in the order
 * they are shown. Down and Up stop the server and start it again with the same State, so a test
 * can go offline in the middle of an order and then watch the app sync.
 */
using System.Linq;
using Android.StandIn;
using MivaLin.Server;
using Symbol.XamarinEMDK.Barcode;
using Xunit;

namespace MivaLin.Tests
{
	/// <summary>The customer's sign-in and order building (issue 10: C-1 to C-10).</summary>
	public class CustomerTests
	{
		const string Cart1 = "7430000000001743", Cart2 = "7430000000002743", Cart3 = "7430000000003743";
		const string Milk = "7290000000015", Yogurt = "7290000000022", Eggs = "7290000000053";

		/// <summary>
		/// Cart1 is scanned with no label type, while each item is scanned as Ean13. The App is
		/// returned undisposed, so each caller owns it through using.
		/// </summary>
		static App Shopping(params string[] items)
		{
			var app = new App();
			app.Scan(Cart1);
			foreach (var item in items)
				app.Scan(item, ScanDataCollection.LabelType.Ean13);
			return app;
		}

		/// <summary>
		/// Walks the whole view tree under lvItemsList on every read, so it reflects the list as it
		/// is now. The tests expect the newest line first: Milk and then Yogurt read back as
		/// Yogurt, Milk.
		/// </summary>
		static string[] Names => Host.Find("lvItemsList").Descendants().OfType<Android.Widget.TextView>()
			.Where(t => t.Id == ResourceTable.IdOf("tvItemName")).Select(t => t.Text).ToArray();

		// The backend goes down (the app meets a refused connection), and comes back with its data on the same port.
		static void Down(App app) => app.Server.StopAsync().GetAwaiter().GetResult();
		/// <summary>
		/// Passing the running State as kept lets tests go on reading app.Server.State after the
		/// restart. With port 0 the test types moved.BaseUrl into settings. Reusing app.Server.Port
		/// lets the app reconnect with no settings change.
		/// </summary>
		static ServerHandle Up(App app, int port) => ServerHost.StartAsync(port, kept: app.Server.State).GetAwaiter().GetResult();

		// C-1
		[Fact]
		public void SignInWithoutOrderAsksForTheCart()
		{
			// A fresh App signs in on launch; with no open order it lands on the cart scan, and
			// exactly one user exists.
			using var app = new App();
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Single(app.Server.State.Users);
		}

		[Fact]
		public void SignInWithoutServerOffersRetryAndSettings()
		{
			using var app = new App();
			// With the server stopped, launching again meets the refused connection. Try again
			// repeats the popup, and Cancel must leave no loading indicator behind.
			Down(app);
			Host.Launch();
			Assert.Equal("No connection. Try again?", app.Popup);
			app.Answer("Try again");
			Assert.Equal("No connection. Try again?", app.Popup);
			app.Answer("Cancel");
			Assert.Null(Host.Loading);
			using var moved = Up(app, 0);
			app.Tap("settingsButton");
			// A reachable server that answers 404 still counts as no connection, so saving this
			// URL brings the same popup back instead of a sign-in.
			app.Type("serverIpEditText", moved.BaseUrl + "/none");	// answers 404 with no body
			app.Tap("saveButton");
			Assert.Equal("No connection. Try again?", app.Popup);
			app.Answer("Cancel");
			app.Tap("settingsButton");
			app.Type("serverIpEditText", moved.BaseUrl);
			app.Tap("saveButton");
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Single(app.Server.State.Users);
		}

		[Fact]
		public void SignInRoutesAnOpenOrderByItsStatus()
		{
			using var app = Shopping(Milk);
			// Two backs close the app (Screen is null) while the order stays open on the server.
			// Relaunching resumes it on MainActivity with its line.
			app.Back();
			app.Back();
			Assert.Null(app.Screen);
			Host.Launch();
			Assert.Equal("MainActivity", app.Screen);
			Assert.Equal(new[] { "Milk 3% 1L" }, Names);
			// Changing only the status on the server is enough for the next launch to route to
			// payment options instead of the item list.
			app.Server.State.Orders[0].status = "Validated";
			Host.Launch();
			Assert.Equal("PaymentOptionsView", app.Screen);
		}

		// C-2
		[Fact]
		public void ScanningACartOpensTheOrder()
		{
			using var app = new App();
			app.Scan(Cart1);
			Assert.Equal("MainActivity", app.Screen);
			var order = app.Server.State.Orders.Single();
			// The scan creates exactly one order, holding Cart1 as its only cart and owned by the
			// signed-in user.
			Assert.Equal(Cart1, order.carts.Single().barcode);
			Assert.Equal(app.Server.State.Users[0], order.appUser);
		}

		[Fact]
		public void CartScanErrorsKeepTheCartScreen()
		{
			using var app = new App();
			app.Scan("7439999999999743");
			Assert.Equal("Cart not found Scan the barcode on your cart.", app.Popup);
			app.Answer("OK");
			// An unknown cart gives its own popup. With the server down, the cart scan gives the
			// no-connection popup, the screen stays, and no order is created.
			Down(app);
			app.Scan(Cart1);
			Assert.StartsWith("No connection", app.Popup);
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Empty(app.Server.State.Orders);
		}

		// C-3
		[Fact]
		public void RecoveryCodeMovesTheOrderHere()
		{
			long id = 0;
			// The arrange callback prepares the server before this device signs in: another device
			// owns an order on Cart2 with two eggs, and its id is captured for the recovery code.
			using var app = new App(s =>
			{
				var other = s.SignIn("another-device", null);
				id = s.ScanCart(null, other.id, Cart2, "REPLACE_CART").Item1.id;
				s.AddItem(id, Eggs, 2, false);
			});
			// The recovery code is the order id sent as a Datamatrix; Cancel leaves the order with
			// the other device.
			app.Scan(id.ToString(), ScanDataCollection.LabelType.Datamatrix);
			app.Answer("Cancel");
			Assert.Equal("another-device", app.Server.State.Orders[0].appUser.uuid);
			app.Scan(id.ToString(), ScanDataCollection.LabelType.Datamatrix);
			app.Answer("Move order");
			Assert.Equal("MainActivity", app.Screen);
			Assert.Equal(new[] { "Eggs L x12" }, Names);
			// This device signed in second, so Users[1] is the new owner, and the two eggs show as
			// a single line.
			Assert.Equal(app.Server.State.Users[1], app.Server.State.Orders[0].appUser);
		}

		[Fact]
		public void RecoveryCodeWithAnOrderHereSaysItIsLive()
		{
			using var app = Shopping(Milk);
			app.Tap("navBtnLayout");
			app.Row("menuListView", 1);
			Assert.Equal("ScanCartActivity", app.Screen);
			// Row 1 of the drawer leads back to the cart screen. Once this device has an open
			// order, a recovery code is refused before anything moves.
			app.Scan("1001", ScanDataCollection.LabelType.Datamatrix);
			Assert.Equal("Order in progress You already have an open order.", app.Popup);
		}

		// C-4
		[Fact]
		public void SeveralCartsAreAddedAndOneRemoved()
		{
			// Multiple carts are turned on only through the server config in arrange, which is
			// what shows moreThanOneCartButton.
			using var app = new App(s => s.Config["allow_multiple_carts"] = "true");
			app.Tap("moreThanOneCartButton");
			Assert.Equal("ScanMultipleCartsView", app.Screen);
			app.Scan(Cart1);
			app.Scan(Cart2);
			app.Scan(Cart3);
			Assert.Equal("3", app.Text("numberOfCartsTextView"));
			// removeCartButton makes the next scan remove a cart: Cart2 goes out, and the count
			// drops from 3 to 2, leaving Cart1 and Cart3 in scan order.
			app.Tap("removeCartButton");
			app.Scan(Cart2);
			Assert.Equal("2", app.Text("numberOfCartsTextView"));
			app.Tap("doneButton");
			Assert.Equal("MainActivity", app.Screen);
			Assert.Equal(new[] { Cart1, Cart3 }, app.Server.State.Orders[0].carts.Select(c => c.barcode));
		}

		[Fact]
		public void LeavingAnOrderWithItemsButNoCartAsksForACart()
		{
			using var app = new App(s => s.Config["allow_multiple_carts"] = "true");
			app.Tap("moreThanOneCartButton");
			app.Scan(Cart1);
			app.Tap("doneButton");
			app.Scan(Milk, ScanDataCollection.LabelType.Ean13);
			app.Tap("navBtnLayout");
			app.Row("menuListView", 1);
			app.Tap("removeCartButton");
			app.Scan(Cart1);
			Assert.Equal("0", app.Text("numberOfCartsTextView"));
			// With items on the order but no cart left, back is refused with a popup and the
			// multi-cart screen stays.
			app.Back();
			Assert.Equal("No cart Scan a cart before you go on.", app.Popup);
			Assert.Equal("ScanMultipleCartsView", app.Screen);
		}

		// C-5
		[Fact]
		public void ScannedItemsShowInTheListWithTotals()
		{
			using var app = Shopping(Milk, Yogurt, Yogurt);
			// Two yogurt scans merge into one line of quantity 2 at 7.8, so one yogurt is 3.9. The
			// total of 14 minus 7.8 gives milk at 6.2. The cart counter counts units (3), not
			// lines.
			Assert.Equal(new[] { "Yogurt natural 200g", "Milk 3% 1L" }, Names);
			Assert.Equal("2", app.Text("tvQuantity2"));
			Assert.Equal("7.8", app.Text("tvItemPrice2"));
			Assert.Equal("14", app.Text("totalVatIncludedTextView"));
			Assert.Equal("3", app.Text("tvCartCounter"));
			Assert.Equal(3, app.Server.State.Orders[0].totalItems);
			// This barcode is expected to add an age restriction label to the dump.
			app.Scan("7290000000305", ScanDataCollection.LabelType.Ean13);
			Assert.Contains("AgeRestrictionTextView \"Age restricted\"", app.Dump);
		}

		[Fact]
		public void CouponsAndUnknownItemsAreRefused()
		{
			using var app = Shopping(Milk);
			// A coupon and an unknown barcode each raise a popup and add nothing, so the order
			// keeps its single milk.
			app.Scan("9901000000017", ScanDataCollection.LabelType.Ean13);
			Assert.Equal("Coupon Coupons are redeemed at the cashier.", app.Popup);
			app.Answer("OK");
			app.Scan("1234567890128", ScanDataCollection.LabelType.Ean13);
			Assert.Equal("Item not found This barcode is not in the store catalogue.", app.Popup);
			app.Answer("OK");
			Assert.Equal(new[] { "Milk 3% 1L" }, Names);
			Assert.Equal(1, app.Server.State.Orders[0].totalItems);
		}

		// C-6
		[Fact]
		public void QuantityChangesByPlusListAndSameAgain()
		{
			using var app = Shopping(Milk);
			app.Tap("ibAddButton");
			Assert.Equal("2", app.Text("tvQuantity2"));
			app.Tap("tvQuantity2");
			// Spinner rows start at quantity 1, so row 4 sets 5 and row 1 sets 2.
			app.Row("spinnerListView", 4);
			Assert.Equal("5", app.Text("tvQuantity2"));
			app.Tap("tvQuantity2");
			app.Row("spinnerListView", 1);
			Assert.Equal("2", app.Text("tvQuantity2"));
			// multiItemButton adds one more of the same item: 2 becomes 3, and 3 × 6.2 gives the
			// 18.6 total.
			app.Tap("multiItemButton");
			Assert.Equal("3", app.Text("tvQuantity2"));
			Assert.Equal("18.6", app.Text("totalVatIncludedTextView"));
			Assert.Equal(3, app.Server.State.Orders[0].items.Single().quantity);
		}

		// C-7
		[Fact]
		public void MinusRemovesOneThenTheLine()
		{
			using var app = Shopping(Milk, Milk, Yogurt);
			// Row 1 is the milk line because the newest line, yogurt, is row 0. Each minus takes
			// one unit until the line goes away at zero.
			app.Row("lvItemsList", 1);
			app.Tap("ibDeleteButton");
			Assert.Equal("1", app.Text("tvQuantity2"));
			app.Tap("ibDeleteButton");
			Assert.Equal(new[] { "Yogurt natural 200g" }, Names);
			Assert.Equal("3.9", app.Text("totalVatIncludedTextView"));
			Assert.Equal(Yogurt, app.Server.State.Orders[0].items.Single().scannedBarcode);
		}

		// C-8
		[Fact]
		public void DrawerShowsOrderNumberAndItemCount()
		{
			using var app = Shopping(Milk, Yogurt, Yogurt);
			app.Tap("navBtnLayout");
			// The drawer shows the server's order id and the unit count: 3, for one milk and two
			// yogurts.
			Assert.Contains("\"Order " + app.Server.State.Orders[0].id + "\"", app.Dump);
			Assert.Equal("3", app.Text("numberOfItemsTextView"));
		}

		// C-9 (the basket calculation is off in this app; its rejected-items list also follows an offline sync)
		[Fact]
		public void RejectedItemsAreListedAfterTheSync()
		{
			// Offline, the unknown barcode is accepted locally. Restarting on the same port lets
			// the next scan sync, and the server's refusal comes back as a list of items needing
			// attention.
			using var app = Shopping(Milk);
			Down(app);
			app.Scan("1234567890128", ScanDataCollection.LabelType.Ean13);
			app.Answer("OK");
			using var again = Up(app, app.Server.Port);
			app.Scan(Yogurt, ScanDataCollection.LabelType.Ean13);
			Assert.Equal("Some items need your attention", app.Popup);
			Assert.Contains("The store has no item 1234567890128", app.Dump);
		}

		// C-10
		[Fact]
		public void ScanningGoesOnOfflineAndSyncs()
		{
			using var app = Shopping(Milk);
			Down(app);
			// Offline, the eggs show by their barcode because their name is not known. The first
			// offline scan raises a notice that must be answered.
			app.Scan(Eggs, ScanDataCollection.LabelType.Ean13);
			Assert.StartsWith("Working offline", app.Popup);
			app.Answer("OK");
			app.Scan(Milk, ScanDataCollection.LabelType.Ean13);
			Assert.Equal(new[] { Eggs, "Milk 3% 1L" }, Names);
			Assert.Equal("6.2", app.Text("totalVatIncludedTextView"));
			using var again = Up(app, app.Server.Port);
			// After the restart the next scan syncs the offline lines and the names resolve. The
			// total becomes 3.9 + 14.9 + 2 × 6.2 = 31.2 for 4 units, with the popup text left
			// empty.
			app.Scan(Yogurt, ScanDataCollection.LabelType.Ean13);
			Assert.Equal(new[] { "Yogurt natural 200g", "Eggs L x12", "Milk 3% 1L" }, Names);
			Assert.Equal("31.2", app.Text("totalVatIncludedTextView"));
			Assert.Equal(4, app.Server.State.Orders[0].totalItems);
			Assert.Equal("", app.Popup);
		}

		[Fact]
		public void OfflineQuantityStopsAtTheLimit()
		{
			using var app = Shopping(Milk);
			Down(app);
			app.Tap("tvQuantity2");
			// Offline, row 19 sets 20 once the offline notice is answered. The plus is then
			// refused with a quantity limit popup, and 20 stays.
			app.Row("spinnerListView", 19);
			app.Answer("OK");
			Assert.Equal("20", app.Text("tvQuantity2"));
			app.Tap("ibAddButton");
			Assert.StartsWith("Quantity limit", app.Popup);
			app.Answer("OK");
			Assert.Equal("20", app.Text("tvQuantity2"));
		}
	}
}
