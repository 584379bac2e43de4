using System.Linq;
using Android.StandIn;
using Android.Views;
using Xunit;
using static Symbol.XamarinEMDK.Barcode.ScanDataCollection;

namespace MivaLin.Tests
{
	// C-11 to C-15: checkout, cart verification at the wave, failed validations.
	public class CheckoutTests
	{
		/// <summary>
		/// Cart is scanned to start shopping; Wave is the checkout station's code, always scanned
		/// as a QR code here.
		/// </summary>
		const string Cart = "7430000000001743", Milk = "7290000000015", Yogurt = "7290000000022", Wave = "2110000000001211";

		// Signed in, cart 1 (12500 g) with milk (1045 g) and yogurt (215 g): 13760 g, 10.1 in all.
		static App Shopping(System.Action<MivaLin.Server.ServerState> arrange = null)
		{
			var app = new App(arrange);
			app.Scan(Cart);
			app.Scan(Milk);
			app.Scan(Yogurt);
			return app;
		}

		/// <summary>
		/// Single also asserts that the session created exactly one order.
		/// </summary>
		static MivaLin.Server.Model.Order Order(App app) => app.Server.State.Orders.Single();

		[Fact]
		public void CheckoutShowsTheTotalsAndTheWaveCodeVerifiesTheCart()
		{
			using var app = Shopping();
			app.Tap("checkoutButton");
			Assert.Equal("GoToCheckoutView", app.Screen);
			Assert.Equal("10.1", app.Text("totalVatIncludedTextView"));
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("PaymentOptionsView", app.Screen);
			// The recorded net weight includes the cart itself: 12500 + 1045 + 215 = 13760.
			Assert.Equal(13760, Order(app).netWeight);
		}

		[Fact]
		public void WaveCodeOnTheMainScreenValidatesTheOrder()
		{
			using var app = Shopping();
			// Scanning the wave skips the checkout screen and validates the order at once.
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("PaymentOptionsView", app.Screen);
			Assert.Equal("Validated", Order(app).status);
			Assert.True(Order(app).validation.lastValidation.isSuccessfull);
		}

		[Fact]
		public void CheckoutOfAnEmptyOrderIsRefused()
		{
			using var app = new App();
			app.Scan(Cart);
			app.Tap("checkoutButton");
			Assert.Contains("No items", app.Popup);
			app.Answer("OK");
			app.Scan(Wave, LabelType.Qrcode);
			// The wave scan is refused too, and no validation data is stored.
			Assert.Contains("No items", app.Popup);
			app.Answer("OK");
			Assert.Equal("MainActivity", app.Screen);
			Assert.Empty(Order(app).validation.currentValidation.validationData);
		}

		[Fact]
		public void WaveErrorReturnsToCheckoutWithThePopup()
		{
			using var app = Shopping();
			app.Tap("checkoutButton");
			app.Scan("2110000000003211", LabelType.Qrcode);	// a wave of the other store
			Assert.Contains("Something went wrong", app.Popup);
			app.Answer("OK");
			Assert.Equal("GoToCheckoutView", app.Screen);
			// The failed wave leaves no box selected, so the retry with the right wave starts
			// clean.
			Assert.Null(Shared.AppManager.instance.BoxId);
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("PaymentOptionsView", app.Screen);
		}

		[Fact]
		public void ItemsTheStoreCannotPriceAreListedBeforePaying()
		{
			using var app = Shopping(s => s.Items.Add(new MivaLin.Server.Model.Item { barcode = "7290000009999", name = "Unpriced", weight = 100 }));
			app.Scan("7290000009999");
			app.Tap("okButton");	// the main screen lists it too
			app.Scan(Wave, LabelType.Qrcode);
			// The unpriced item is listed on VerifyCartView before payment, and OK continues to
			// payment.
			Assert.Equal("VerifyCartView", app.Screen);
			Assert.Equal("The store has no item 7290000009999", app.Text("errorItemDtoDescription"));
			app.Tap("okButton");
			Assert.Equal("PaymentOptionsView", app.Screen);
		}

		[Fact]
		public void StoreWithOnePaymentOptionGoesStraightToIt()
		{
			// Removing the Cashier option leaves one option, so the payment choice is skipped.
			using var app = Shopping(s => s.Stores[0].PaymentOptions.RemoveAll(p => p.paymentOptionsType == "Cashier"));
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("UserDetailsView", app.Screen);
		}

		[Fact]
		public void SeveralCartsAreWeighedOneAfterAnother()
		{
			using var app = Shopping(s => s.Config["allow_multiple_carts"] = "true");
			app.Tap("navBtnLayout");
			app.Row("menuListView", 1);	// Manage carts
			app.Scan("7430000000002743");
			app.Tap("doneButton");
			app.Tap("checkoutButton");
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("VerifyMultipleCartsView", app.Screen);
			// The first cart has been weighed and the second is awaited: its image is dimmed to
			// 0.2, and the button already reads Done.
			Assert.Contains("second", app.Text("placeCartTextView"));
			Assert.Equal("Done", app.Text("continueButton"));
			Assert.Equal(ViewStates.Gone, Host.Find("totalVatIncludedTextView").Visibility);
			var grid = (ViewGroup)Host.Find("cartsRecyclerView");
			Assert.Equal(new[] { 1f, 0.2f }, Enumerable.Range(0, grid.ChildCount).Select(i => grid.GetChildAt(i).FindViewById(ResourceTable.IdOf("cartImageView")).Alpha));
			app.Tap("continueButton");
			Assert.Equal("PaymentOptionsView", app.Screen);
			// One validation entry is stored for each cart.
			Assert.Equal(2, Order(app).validation.lastValidation.validationData.Count);
			Assert.Equal("Validated", Order(app).status);
		}

		[Fact]
		public void HeavierCartSuggestsTheMissingItemAndAddingItLetsItPass()
		{
			using var app = Shopping();
			app.Tap("checkoutButton");
			// 13760 + 1045 is exactly the scanned weight plus one more milk, so milk is the
			// suggested item.
			app.Server.State.SetWaveWeight(Wave, 13760 + 1045);	// a second milk not scanned
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("EwpsAndGuessView", app.Screen);
			Assert.Equal("Milk 3% 1L", app.Text("tvItemName"));
			Assert.Equal("10.1", app.Text("totalVatIncludedTextView"));
			app.Tap("ibAddButton");
			// Adding the suggested milk raises the total by 6.2, and the server's milk line
			// becomes quantity 2, while the label still reports 1 as already scanned.
			Assert.Equal("16.3", app.Text("totalVatIncludedTextView"));
			Assert.Equal("Already scanned: 1", app.Text("tvItemQuantity"));
			Assert.Equal(2, Order(app).items.Single(l => l.scannedBarcode == Milk).quantity);
			app.Back();
			Assert.Equal("GoToCheckoutView", app.Screen);
			// The order now matches the wave's weight, so a new scan passes.
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("PaymentOptionsView", app.Screen);
		}

		[Fact]
		public void FailedValidationWithoutSuggestionsShowsTheOrder()
		{
			using var app = Shopping();
			app.Tap("checkoutButton");
			app.Server.State.SetWaveWeight(Wave, 9000);	// lighter than the cart: nothing to suggest
			app.Scan(Wave, LabelType.Qrcode);
			Assert.Equal("EwpsView", app.Screen);
			Assert.Contains(Order(app).id.ToString(), app.Dump);
			// The order summary shows its id and its two item lines.
			Assert.Contains("Items: 2", app.Dump);
			Assert.Equal("10.1", app.Text("totalVatIncludedTextView"));
			Assert.False(Order(app).validation.lastValidation.isSuccessfull);
			app.Back();
			Assert.Equal("GoToCheckoutView", app.Screen);
		}
	}
}
