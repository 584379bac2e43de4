/*
 * Takes a validated order to payment and checks each way to pay: a new card with 3-D Secure, a
 * saved card, and the cashier with bags, followed by the rating. AtPayment builds the order and
 * passes arrange to the server, where ApprovePayments decides whether a card payment is approved.
 * Order reads the newest order, because a test may start a second one.
 */
using System;
using System.Linq;
using Android.StandIn;
using MivaLin.Server;
using Xunit;

namespace MivaLin.Tests
{
	public class PaymentTests
	{
		// Milk and yogurt (10.10) in a cart, weighed at the wave: the order is validated and payment comes next.
		static App AtPayment(Action<ServerState> arrange = null)
		{
			var app = new App(arrange);
			app.Scan("7430000000001743");
			app.Scan("7290000000015");
			app.Scan("7290000000022");
			app.Tap("checkoutButton");
			app.Scan("2110000000001211");
			return app;
		}

		static void PayByNewCard(App app, bool saveCard = true)
		{
			// Row 1 of the options is the card. When saveCard is false the checkbox is tapped,
			// after which the user keeps no paymentData.
			app.Row("ChooseOptionListView", 1);
			app.Type("cardNoEditText", "4111-1111-1111-1111");
			app.Type("cardExpEditText", "1230");
			app.Type("cardCvvEditText", "123");
			if (!saveCard)
				app.Tap("checkBox");
			app.Tap("submitBtn");
		}

		static Server.Model.Order Order(App app) => app.Server.State.Orders.Last();

		[Fact]
		public void PaymentOptionsOfTheStoreEachOpenTheirScreen()
		{
			using var app = AtPayment();
			Assert.Equal("PaymentOptionsView", app.Screen);
			Assert.Contains("\"Pay at the cashier\"", app.Dump);
			// Row 0 is the cashier and row 1 the card, whose details screen shows the 10.10 total.
			app.Row("ChooseOptionListView", 1);
			Assert.Equal("UserDetailsView", app.Screen);
			Assert.Equal("10.10", app.Text("amountText"));
			app.Back();
			Assert.Equal("PaymentOptionsView", app.Screen);
			app.Row("ChooseOptionListView", 0);
			Assert.Equal("PosPaymentView", app.Screen);
		}

		[Fact]
		public void DeclinedCardShowsTheFailureAndBackTriesAgain()
		{
			using var app = AtPayment();
			// ApprovePayments starts false, so the first attempt is declined and the order stays
			// Validated. Back returns to the card form, which must be filled in again.
			PayByNewCard(app);
			Assert.Equal("ErrorStatusView", app.Screen);
			Assert.Equal("Something went wrong. Please try again.", app.Text("errorTextView"));
			Assert.Equal("Validated", Order(app).status);
			app.Back();
			Assert.Equal("UserDetailsView", app.Screen);
			app.Server.State.ApprovePayments = true;
			app.Type("cardNoEditText", "4111-1111-1111-1111");
			app.Type("cardExpEditText", "1230");
			app.Type("cardCvvEditText", "123");
			app.Tap("submitBtn");
			Assert.Equal("OkStatusView", app.Screen);
			Assert.Equal("Paid", Order(app).status);
		}

		[Fact]
		public void CardFieldsAreCheckedBeforeTheProviderIsAsked()
		{
			using var app = AtPayment(s => s.ApprovePayments = true);
			app.Row("ChooseOptionListView", 1);
			// Swipe taps submit and finds the single dump line with this error, which must belong
			// to the named field. Each fix uncovers the next field's error.
			void Swipe(string field, string error)
			{
				app.Tap("submitBtn");
				Assert.Contains("#" + field + " ", app.Dump.Split('\n').Single(l => l.Contains("(error) " + error)));
			}
			Swipe("cardNoEditText", "Enter the card number");
			app.Type("cardNoEditText", "4111-1111-1111");
			Swipe("cardNoEditText", "The card number is not valid");
			app.Type("cardNoEditText", "4111-1111-1111-1111");
			app.Type("cardExpEditText", "1320");
			Swipe("cardExpEditText", "Use the MM/YY format.");
			app.Type("cardExpEditText", "123");
			Swipe("cardExpEditText", "The expiry date is not valid");
			app.Type("cardExpEditText", "1230");
			Swipe("cardCvvEditText", "Enter the CVV");
			app.Type("cardCvvEditText", "12");
			Swipe("cardCvvEditText", "The CVV is not valid");
			// Every failure stays on the form and the order stays Validated, so no payment was
			// made.
			Assert.Equal("UserDetailsView", app.Screen);
			Assert.Equal("Validated", Order(app).status);
		}

		[Fact]
		public void ApprovedCardPassesThreeDSecurePaysAndIsSaved()
		{
			using var app = AtPayment(s => s.ApprovePayments = true);
			PayByNewCard(app);
			Assert.Equal("OkStatusView", app.Screen);
			Assert.Contains("Thank you! Your payment went through", app.Dump);
			Assert.Equal("Paid", Order(app).status);
			Assert.NotNull(Order(app).paymentAuthNo);
			Assert.Equal("1111", app.Server.State.Users.Single().paymentData.card4Digits);
			// The activity count is taken before about:blank loads in the 3-D Secure web view; the
			// same count afterwards shows that the page opens no new screen.
			var screens = Host.Activities.Count;	// on a device the bank's page and the return page follow the provider's
			Host.Post(() => Host.Activities.OfType<com.mivalin.android.core.Payment3DSecureView>().Single()
				.FindViewById<Android.Webkit.WebView>(ResourceTable.IdOf("dddWebView")).LoadUrl("about:blank"));
			Host.Pump();
			Assert.Equal(screens, Host.Activities.Count);
			app.Tap("exitAppBtn");
			Assert.Equal("ExitAppView", app.Screen);
		}

		[Fact]
		public void ProviderAnswerRepeatingAFieldKeepsItsLastValue()
		{
			// When a field repeats in the query, the later value wins.
			Assert.Equal("00000", Shared.UriUtils.ParseQueryString("?CODEREPONSE=00001&NUMTRANS=7&CODEREPONSE=00000")["CODEREPONSE"]);
		}

		[Fact]
		public void CardNotToBeSavedIsChargedAndForgotten()
		{
			using var app = AtPayment(s => s.ApprovePayments = true);
			PayByNewCard(app, saveCard: false);
			Assert.Equal("OkStatusView", app.Screen);
			Assert.Equal("Paid", Order(app).status);
			// With saving turned off the charge still goes through, but the user keeps no payment
			// data.
			Assert.Null(app.Server.State.Users.Single().paymentData);
		}

		[Fact]
		public void SavedCardPaysTheNextOrder()
		{
			using var app = AtPayment(s => s.ApprovePayments = true);
			PayByNewCard(app);
			app.Tap("navBtnLayout");
			// After a paid order, row 2 of the drawer starts a new order, and OK confirms it.
			app.Row("menuListView", 2);	// Start a new order
			app.Answer("OK");
			app.Scan("7430000000001743");
			app.Scan("7290000000053");
			app.Tap("checkoutButton");
			app.Scan("2110000000001211");
			app.Row("ChooseOptionListView", 1);
			Assert.Equal("SavedPaymentUserView", app.Screen);
			// The card's last four digits and the eggs' 14.90 are shown, and finishBtn pays
			// without the card being typed again.
			Assert.Equal("1111", app.Text("paymentBrandNoTextView"));
			Assert.Equal("14.90", app.Text("amountText"));
			app.Tap("finishBtn");
			Assert.Equal("OkStatusView", app.Screen);
			Assert.Equal(new[] { "Paid", "Paid" }, app.Server.State.Orders.Select(o => o.status));
		}

		[Fact]
		public void CashierPaymentPostsTheOrderAndShowsItsCode()
		{
			using var app = AtPayment();
			app.Row("ChooseOptionListView", 0);
			app.Tap("BagsDoneButton");
			var id = Order(app).id;
			// Paying at the cashier moves the order to Pending and shows its id both as text and
			// as a QR image.
			Assert.Equal("Show this code at the cashier (order " + id + ")", app.Text("orderIdTv"));
			Assert.Contains("ImageView #qrCodeIv \"(image " + id + ")\"", app.Dump);
			Assert.Equal("Pending", Order(app).status);
		}

		[Fact]
		public void BagsChosenBeforePayingGoOnTheOrder()
		{
			using var app = AtPayment();
			app.Row("ChooseOptionListView", 0);
			Assert.Contains("\"Reusable bag\"", app.Dump);
			// Two pluses and a minus leave 1 small bag; spinner row 2 makes 3. The total 10.10 + 3
			// × 0.1 = 10.4 fits a small bag at 0.1.
			Assert.Equal(new[] { "0.1", "0.2", "2.9" }, app.Texts("tvItemPrice"));
			app.Tap("ibAddButton");
			app.Tap("ibAddButton");
			app.Tap("ibDeleteButton");
			Assert.Equal(1, Order(app).items.Single(l => l.item.name == "Small bag").quantity);
			app.Tap("tvQuantity2");
			app.Row("spinnerListView", 2);
			Assert.Equal("3", app.Text("tvQuantity2"));
			Assert.Equal(10.4, Order(app).totalPrice);
			Assert.Equal("10.4", app.Text("totalVatIncludedTextView"));
			app.Tap("BagsDoneButton");
			Assert.Equal("Pending", Order(app).status);
			Assert.Equal(3, Order(app).items.Single(l => l.item.name == "Small bag").quantity);
		}

		[Fact]
		public void RatingIsAskedAfterTheCodeShowsAndSent()
		{
			using var app = AtPayment();
			app.Row("ChooseOptionListView", 0);
			app.Tap("BagsDoneButton");
			// After 12.5 s the rating dialog is open with Rate disabled until a rank is chosen.
			// Row 3 gives rank 4.
			app.Wait(12500);
			Assert.Contains("Button #rateBtn \"Rate\" (disabled)", app.Dump);
			app.Row("rating", 3);
			app.Type("editText1", "Quick and easy");
			app.Tap("rateBtn");
			Assert.Null(Android.StandIn.Host.TopDialog);
			Assert.Equal(4, (double)Order(app).rating["rank"]);
			Assert.Equal("Quick and easy", (string)Order(app).rating["text"]);
		}

		[Fact]
		public void LeavingThePaymentCodeBeforeTheRatingClosesTheApp()
		{
			using var app = AtPayment();
			app.Row("ChooseOptionListView", 0);
			app.Tap("BagsDoneButton");
			// With no rating given, two backs close the app.
			app.Back();
			app.Back();
			Assert.Null(app.Screen);
		}
	}
}
