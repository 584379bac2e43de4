using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using MivaLin.Server;
using Shared;
using Xunit;

namespace MivaLin.Tests
{
	/// <summary>Staff jobs: the admin and operator screens, reached from the customer app's drawer or the admin console.</summary>
	public class AdminTests
	{
		const string Milk = "7290000000015", Butter = "7290000000046", Wine = "7290000000299";

		// A customer on another device with an order on this cart; an age-restricted item waits for a staff approval.
		static long Order(ServerState s, string device, string cart, params string[] items)
		{
			var o = s.ScanCart(null, s.SignIn(device, null).id, cart, "REPLACE_CART").Item1;
			foreach (var item in items)
				s.AddItem(o.id, item, 1, false);
			return o.id;
		}

		// The admin (stores Haifa and Tel Aviv) on the Tel Aviv dashboard.
		static App Dashboard(Action<ServerState> arrange)
		{
			var app = new App(arrange);
			app.AdminMode();
			app.StaffSignIn("1234");
			app.Row("storeSelectionRecyclerView", 1);
			return app;
		}

		// An order of the dashboard opened on its page, its "..." menu open.
		static void OpenMenu(App app, int row)
		{
			app.Row("orderListRecyclerView", row);
			app.Tap("menuLayout");
		}

		static void Show<T>() where T : IMvxViewModel
		{
			Host.Post(() => Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(MvxViewModelRequest<T>.GetDefaultRequest()));
			Host.Pump();
		}

		[Fact]
		public void StaffSignInAsksAgainAfterAWrongPassword()
		{
			using var app = new App();
			Assert.Equal(ViewStates.Gone, Host.Find("adminLoginButton").Visibility);
			app.AdminMode();
			app.StaffSignIn("9999");
			Assert.Equal(ViewStates.Visible, Host.Find("adminLoginButton").Visibility);
			Assert.Equal("Wrong password Please try again.", app.Popup);
			app.Type("hiddenDialogET", "1234");
			app.Tap("dialogOkButton");
			Assert.Equal("AdminStoreSelectionView", app.Screen);
			Assert.Equal(new[] { "MivaLin Haifa", "MivaLin Tel Aviv" }, app.Texts("storeNameTextView"));
			Assert.True(AppManager.instance.settings.IsAdmin);
		}

		[Fact]
		public void TheAdminFindsAStoreByNameAndOpensItsOrders()
		{
			using var app = new App(s => Order(s, "d1", "7430000000002743", Milk));
			app.AdminMode();
			app.StaffSignIn("1234");
			app.Type("searchView", "tel");
			Assert.Equal(new[] { "MivaLin Tel Aviv" }, app.Texts("storeNameTextView"));
			Assert.Equal("1 active orders", app.Text("activeOrdersTextView"));
			app.Row("storeSelectionRecyclerView", 0);
			Assert.Equal("AdminOrderListView", app.Screen);
			Assert.Equal("MivaLin Tel Aviv", app.Text("storeNameTextView"));
		}

		[Fact]
		public void AnOperatorOfOneStoreGoesStraightToItsOrders()	// A-2, single store
		{
			using var app = new App(s => Order(s, "d1", "7430000000002743", Milk));
			app.AdminMode();
			app.StaffSignIn("5678");
			Assert.Equal("AdminOrderListView", app.Screen);
			Assert.Single(app.Texts("orderIdTextView"));
			Assert.True(AppManager.instance.settings.IsOperator);
		}

		[Fact]
		public void TheDashboardListsTheStoresOrdersThoseAwaitingApprovalFirst()
		{
			long plain = 0, approval = 0;
			using var app = Dashboard(s =>
			{
				plain = Order(s, "d1", "7430000000002743", Milk, Butter);
				approval = Order(s, "d2", "7430000000003743", Wine);
				Order(s, "d3", "7430000000005743", Milk);	// Haifa
			});
			Assert.Equal(new[] { approval.ToString(), plain.ToString() }, app.Texts("orderIdTextView"));
			Assert.Equal(new[] { "1 items", "2 items" }, app.Texts("itemsTextView"));
			Assert.Equal("2 active orders", app.Text("activeOrderTextView"));
		}

		[Fact]
		public void TheDashboardSearchesOrdersByNumber()
		{
			long first = 0;
			using var app = Dashboard(s => { first = Order(s, "d1", "7430000000002743", Milk); Order(s, "d2", "7430000000003743", Butter); });
			app.Tap("searchImageView");
			app.Type("searchTextEdit", first.ToString());
			Assert.Equal(new[] { first.ToString() }, app.Texts("orderIdTextView"));
			Assert.Equal("1 orders shown", app.Text("activeOrderTextView"));
			app.Type("searchTextEdit", "9999");
			Assert.Empty(app.Texts("orderIdTextView"));
			app.Tap("cancelButton");	// the search bar hides 220 ms later
			Assert.Equal(2, app.Texts("orderIdTextView").Length);
			app.Wait(300);
			app.Tap("searchImageView");
			app.Tap("cancelButton");
			app.Wait(300);
			app.Tap("searchImageView");
			app.Type("searchTextEdit", first.ToString());
			Assert.Equal(new[] { first.ToString() }, app.Texts("orderIdTextView"));
		}

		[Fact]
		public void TheDashboardFiltersOrdersByStatusAndAllChecksEveryStatus()
		{
			long cancelled = 0;
			using var app = Dashboard(s =>
			{
				cancelled = Order(s, "d1", "7430000000002743", Milk);
				s.Release(s.Users[0].id);
				Order(s, "d2", "7430000000003743", Butter);
			});
			app.Tap("filterImageView");
			app.Row("filterRecyclerView", 7);
			app.Tap("filterRelativeLayout");
			Assert.Equal(new[] { cancelled.ToString() }, app.Texts("orderIdTextView"));
			app.Wait(300);	// the filter panel fades out before it can open again
			app.Tap("filterImageView");
			app.Row("filterRecyclerView", 0);
			Assert.All(Host.ContentOf(Host.TopActivity).Descendants().OfType<Android.Widget.CheckBox>(), c => Assert.True(c.Checked));
			app.Tap("filterRelativeLayout");
			Assert.Equal(2, app.Texts("orderIdTextView").Length);
		}

		[Fact]
		public void ScanningACartFindsItsOrder()
		{
			long second = 0;
			using var app = Dashboard(s => { Order(s, "d1", "7430000000002743", Milk); second = Order(s, "d2", "7430000000003743", Butter); });
			app.Tap("scanCartImageView");
			Assert.Equal("AdminScanCartView", app.Screen);
			app.Scan("7430000000003743");
			Assert.Equal("AdminOrderListView", app.Screen);
			Assert.Equal(new[] { second.ToString() }, app.Texts("orderIdTextView"));
			app.Tap("scanCartImageView");
			app.Scan("7430000000004743");	// a cart in no order
			Assert.Empty(app.Texts("orderIdTextView"));
		}

		[Fact]
		public void OpeningAnActiveOrderShowsItsStatusItemsAndActions()
		{
			using var app = Dashboard(s => Order(s, "d1", "7430000000002743", Milk, Wine));
			OpenMenu(app, 0);
			Assert.Equal("AdminOrderPageView", app.Screen);
			Assert.Equal("Pending approval", app.Text("adminOrderTV"));
			Assert.Equal("2 items", app.Text("adminTitleItemCountTV"));
			Assert.Equal(new[] { "Rescan", "Send to cashier", "Move to another device" }, app.Texts("titleTextView").Where(t => t != "Total"));
			app.Tap("productsButton");
			Assert.Equal(new[] { "Milk 3% 1L", "Red wine 750ml" }, app.Texts("itemNameTextView"));
		}

		[Fact]
		public void AClosedOrderOpensReadOnly()	// A-7, an order not active: read, not taken over
		{
			using var app = Dashboard(s => { Order(s, "d1", "7430000000002743", Milk); s.Release(s.Users[0].id); });
			OpenMenu(app, 0);
			Assert.Equal("Cancelled", app.Text("adminOrderTV"));
			Assert.Equal("1 items", app.Text("adminTitleItemCountTV"));
			app.Row("dotsMenuListView", 0);	// Rescan is not for a cancelled order
			Assert.Equal("AdminOrderPageView", app.Screen);
		}

		[Fact]
		public void RescanningChecksEveryItemOfTheOrder()
		{
			using var app = Dashboard(s => Order(s, "d1", "7430000000002743", Milk, Wine));
			OpenMenu(app, 0);
			app.Row("dotsMenuListView", 0);
			Assert.Equal("AdminOrderView", app.Screen);
			Assert.Equal("0/2", app.Text("numberOfItemsScanned"));
			app.Scan(Milk);
			Assert.Equal("1/2", app.Text("numberOfItemsScanned"));
			app.Scan(Milk);
			Assert.Equal("Already scanned This item was already checked.", app.Popup);
			app.Tap("dialogOkButton");
			app.Scan("7290000000091");
			Assert.Equal("Not in the order This item is not part of the order.", app.Popup);
			app.Tap("dialogOkButton");
			app.Scan(Wine);
			Assert.Equal("2/2", app.Text("numberOfItemsScanned"));
			Assert.Equal("All items checked Every item of the order was rescanned.", app.Popup);
			Assert.True(AppManager.instance.settings.IsRescanComplete);
		}

		[Fact]
		public void LeavingAnUnfinishedRescanAsksFirst()
		{
			using var app = Dashboard(s => Order(s, "d1", "7430000000002743", Milk, Butter));
			OpenMenu(app, 0);
			app.Row("dotsMenuListView", 0);
			app.Scan(Milk);
			app.Back();
			Assert.Equal("AdminOrderView", app.Screen);
			Assert.Equal("Stop the rescan? The items rescanned so far will be lost.", app.Popup);
			app.Tap("dialogOkButton");
			Assert.Equal("AdminOrderListView", app.Screen);
		}

		[Fact]
		public void PushingAnOrderSendsItToThePos()
		{
			long id = 0;
			using var app = Dashboard(s => id = Order(s, "d1", "7430000000002743", Milk));
			OpenMenu(app, 0);
			app.Row("dotsMenuListView", 1);
			Assert.Equal("Order sent The order was sent to the cashier.", app.Popup);
			Assert.True(app.Server.State.OrderById(id).pushed);
		}

		[Fact]
		public void PushingAnOrderWithAnUnapprovedInterventionLeadsToTheInterventions()	// from an Approve-level error
		{
			long id = 0;
			using var app = Dashboard(s => id = Order(s, "d1", "7430000000002743", Wine));
			OpenMenu(app, 0);
			app.Row("dotsMenuListView", 1);
			Assert.StartsWith("Staff approval needed", app.Popup);
			Assert.False(app.Server.State.OrderById(id).pushed);
			app.Tap("dialogOkButton");
			Assert.Equal("OperatorInterventionView", app.Screen);
		}

		[Fact]
		public void MovingAnOrderToAnotherDeviceShowsItsRecoveryCode()
		{
			long id = 0;
			using var app = Dashboard(s => id = Order(s, "d1", "7430000000002743", Milk));
			OpenMenu(app, 0);
			app.Row("dotsMenuListView", 2);
			Assert.Equal("Move the order? Show the code to the customer.", app.Popup);
			app.Answer("Reload");
			Assert.Equal("Scan this code on the new device", app.Text("popupBarcodeTV"));
			Assert.Contains("ImageView #popupBarcodeIV \"(image " + id + ")\"", app.Dump);
		}

		[Fact]
		public void TheStoresInterventionsAreSearchedAndApproved()
		{
			long id = 0;
			using var app = Dashboard(s =>
			{
				id = Order(s, "d1", "7430000000002743", Wine);
				Order(s, "d2", "7430000000005743", Wine);	// Haifa
			});
			app.Tap("navBtnLayout");
			app.Row("menuListView", 2);
			Assert.Equal("OperatorInterventionView", app.Screen);
			Assert.Equal(new[] { id.ToString() }, app.Texts("transactionId"));
			app.Type("searchView", "beer");
			Assert.Empty(app.Texts("transactionId"));
			app.Type("searchView", "wine");
			app.Row("interventionList", 0);
			Assert.Equal("Red wine 750ml", app.Text("itemName"));
			app.Tap("approveBtn");
			Assert.Equal("Approved", app.Text("aprrovedText"));
			Assert.True(app.Server.State.OrderById(id).interventionResults.Single().approved);
		}

		[Fact]
		public void StaffOnTheCustomersDeviceApproveOnlyThatOrderAndReturn()	// A-11 with onlyOrder
		{
			using var app = new App(s => Order(s, "d1", "7430000000002743", Wine));
			app.AdminMode();
			app.Scan("7430000000001743");
			app.Scan(Wine);
			app.StaffOnThisOrder();
			app.Tap("navBtnLayout");
			app.Row("menuListView", Array.IndexOf(app.Texts("titleTextView"), "Send order to cashier") - 1);
			Assert.StartsWith("Staff approval needed", app.Popup);
			app.Tap("dialogOkButton");
			Assert.Equal("OperatorInterventionView", app.Screen);
			Assert.Equal(new[] { AppManager.instance.activeOrder.id.ToString() }, app.Texts("transactionId"));
			app.Row("interventionList", 0);
			app.Tap("approveBtn");
			Assert.Equal("MainActivity", app.Screen);
		}

		[Fact]
		public void TheStoresCheckoutStationsAreListed()
		{
			using var app = Dashboard(null);
			app.Tap("navBtnLayout");
			app.Row("menuListView", 3);
			Assert.Equal("OperatorBoxesListView", app.Screen);
			Assert.Equal(new[] { "Wave 1", "Wave 2" }, Host.Find("listView1").Descendants().OfType<Android.Widget.TextView>().Select(t => t.Text));
		}

		[Fact]
		public void ABoxShowsItsLiveWeightAndImageAndItsScaleIsReset()
		{
			using var app = Dashboard(s => s.SetWaveWeight("2110000000002211", 5230));
			app.Tap("navBtnLayout");
			app.Row("menuListView", 3);
			app.Row("listView1", 1);
			Assert.Equal("OperatorBoxView", app.Screen);
			Assert.Contains("TextView \"5230\"", app.Dump);
			Assert.Contains("SmartImageView #boxcamera \"(image image of", app.Dump);
			app.Tap("rebootWeightBtn");
			app.Tap("getWeightBtn");
			Assert.Contains("TextView \"0\"", app.Dump);
			Assert.Null(app.Server.State.Wave("2").put);
		}

		[Fact]
		public void AnOfflineBoxDoesNotOpen()
		{
			using var app = Dashboard(s => s.Wave("1").online = false);
			app.Tap("navBtnLayout");
			app.Row("menuListView", 3);
			app.Row("listView1", 0);
			Assert.Equal("OperatorBoxesListView", app.Screen);
		}

		[Fact]
		public void TheOperatorMenuLeadsToOrdersStationsAndInterventions()	// nothing in the app opens it; shown as a caller would
		{
			using var app = Dashboard(null);
			foreach (var (button, screen) in new[] { ("ordersListNavBtn", "AdminOrderListView"), ("checkoutStationsNavBtn", "OperatorBoxesListView"),
				("interventionsNavBtn", "OperatorInterventionView") })
			{
				Show<OperatorMenuViewModel>();
				Assert.Equal("OperatorMenuView", app.Screen);
				app.Tap(button);
				Assert.Equal(screen, app.Screen);
			}
		}

		[Fact]
		public void TheAdminConsoleSignsStaffInWithAPin()
		{
			using var app = new App(null, typeof(com.mivalin.android.core.admin.AdminConsoleSplashScreenView));
			Assert.Equal("AdminConsoleSignInView", app.Screen);
			foreach (var key in new[] { "key1", "key2", "keyC", "key9", "key9", "key9" })
				app.Tap(key);
			Assert.Equal(4, app.Dump.Split("TextView \"-\"").Length - 1);	// a wrong PIN is cleared
			Assert.Equal("AdminConsoleSignInView", app.Screen);
			foreach (var key in new[] { "key5", "key6", "key7", "key8" })
				app.Tap(key);
			Assert.Equal("AdminOrderListView", app.Screen);
		}

		[Fact]
		public void TheAdminConsolesServerIsSetAfterAStaffPassword()
		{
			using var app = new App(null, typeof(com.mivalin.android.core.admin.AdminConsoleSplashScreenView));
			app.Tap("settingsButton");
			app.Type("hiddenDialogET", "0000");
			app.Tap("dialogOkButton");
			Assert.Equal("Wrong password Please try again.", app.Popup);
			app.Type("hiddenDialogET", "1234");
			app.Tap("dialogOkButton");
			Assert.Equal("AdminConsoleSettingsView", app.Screen);
			Assert.Equal(app.Server.BaseUrl, app.Text("serverIpEditText"));
			app.Type("serverIpEditText", app.Server.BaseUrl + "/");
			app.Tap("saveButton");
			Assert.Equal("AdminConsoleSignInView", app.Screen);
			Assert.Equal(app.Server.BaseUrl + "/", AppManager.instance.settings.serverIP);
		}

		[Fact]
		public void SigningOutReturnsToTheCustomerScreens()
		{
			using var app = Dashboard(null);
			app.Tap("navBtnLayout");
			Assert.Equal("Hello Dana Cohen", app.Texts("titleTextView").First(t => t.StartsWith("Hello")));
			app.Tap("adminLogOutButton");
			Assert.Equal("ScanCartActivity", app.Screen);
			app.Scan("7430000000003743");
			app.Scan("7290000000305");	// beer: age restricted, for a staff member to approve
			Assert.False(app.Server.State.Orders.Single().interventionResults.Single().approved);
			app.Tap("navBtnLayout");
			Assert.DoesNotContain("Send order to cashier", app.Dump);
		}
	}
}
