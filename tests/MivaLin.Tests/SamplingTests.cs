/*
 * Drives the sampling kiosk, where a signed-in sampler scans items or carts and records weights
 * typed on a keypad, entered by hand, or read from a weighing box. SignedIn starts from the kiosk
 * launcher and signs in with a name. Scan retries because the scanner reads again only after a
 * pause, and Keys taps one keypad key per digit. Each test checks the screen texts and the
 * samplers, samples and cart weights in the server's State.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.StandIn;
using com.mivalin.android.core;
using MivaLin.Server;
using MivaLin.Server.Model;
using Symbol.XamarinEMDK.Barcode;
using Xunit;

namespace MivaLin.Tests
{
	/// <summary>The sampling kiosk (S-1 to S-6), started from its own launcher, GarnonoSplashScreenView.</summary>
	public class SamplingTests
	{
		const string Milk = "7290000000015", Yogurt = "7290000000022", Unknown = "7290000009999", Cart = "7430000000001743", Box = "2110000000001211";

		static App SignedIn(System.Action<ServerState> arrange = null)
		{
			var app = new App(arrange, typeof(GarnonoSplashScreenView));
			app.Type("enterNameEditText", "Dana");
			app.Tap("signInButton");
			return app;
		}

		// The kiosk reads again only 2.5 s after a scan (SamplingScanItemView.DidScanBarcode): the sampler waits for it.
		static void Scan(App app, string barcode, ScanDataCollection.LabelType type = ScanDataCollection.LabelType.Ean13)
		{
			// Tries up to 40 times, 250 ms apart, about 10 s in all. ScanTrigger.Scan runs on the
			// UI thread through Post and Pump and returns false while the scanner is not reading.
			bool read = false;
			for (var tries = 0; !read && tries < 40; tries++)
			{
				Host.Post(() => read = ScanTrigger.Scan(barcode, type));
				Host.Pump();
				if (!read)
					Thread.Sleep(250);
			}
			Assert.True(read, "the scanner was not reading on " + app.Screen);
		}

		static void Keys(App app, string digits)
		{
			foreach (var key in digits)
				app.Tap("key" + key);
		}

		[Fact]
		public void S1_SignsInTheSampler()
		{
			using var app = new App(null, typeof(GarnonoSplashScreenView));
			Assert.Equal("SamplingSignInView", app.Screen);
			app.Type("enterNameEditText", "Dana");
			app.Tap("signInButton");
			Assert.Equal("SamplingScanItemView", app.Screen);
			Assert.Equal("Dana", app.Server.State.Samplers.Single().name);
		}

		[Fact]
		public void S2_ScannedItemShowsWithItsSamples()
		{
			// Two samples are seeded on the yogurt and none on the milk, so the count shows 2 and
			// 0.
			using var app = SignedIn(s => s.Find(Yogurt).samples.AddRange(new[] { new Sample { weight = 214 }, new Sample { weight = 216 } }));
			Scan(app, Milk);
			Assert.Equal("Milk 3% 1L", app.Text("itemNameTextView"));
			Assert.Equal("Samples - 0", app.Text("itemCountTextView"));
			Scan(app, Yogurt);
			Assert.Equal("Yogurt natural 200g", app.Text("itemNameTextView"));
			Assert.Equal("Barcode - " + Yogurt, app.Text("barcodeTextView"));
			Assert.Equal("Samples - 2", app.Text("itemCountTextView"));
		}

		[Fact]
		public void S3_KeypadSamplesAreAddedAndTheLastDeleted()
		{
			using var app = SignedIn();
			Scan(app, Milk);
			app.Tap("weightButton");
			// Each entry adds one sample and deleting removes the last one, so the 1050 sample
			// remains, tagged with the sampler's id.
			Keys(app, "1050");
			app.Tap("addSampleButton");
			Keys(app, "1038");
			app.Tap("addSampleButton");
			Assert.Equal("2", app.Text("itemCountTextView"));
			app.Tap("deleteLastButton");
			Assert.Equal("1", app.Text("itemCountTextView"));
			var sample = app.Server.State.Find(Milk).samples.Single();
			Assert.Equal(1050, sample.weight);
			Assert.Equal(app.Server.State.Samplers.Single().id, sample.samplerId);
			app.Back();
			// Going back to the scan screen shows the count again, this time with its label.
			Assert.Equal("Samples - 1", app.Text("itemCountTextView"));
			app.Back();
			Assert.Equal("SamplingSignInView", app.Screen);
		}

		[Fact]
		public void S4_CartWeightFromTheBoxIsSaved()
		{
			// SetWaveWeight gives the box this reading, so scanning the box fills in the new
			// weight and save stores it on the cart.
			using var app = SignedIn(s => s.SetWaveWeight(Box, 12650));
			Scan(app, Cart, ScanDataCollection.LabelType.Code128);
			Assert.Equal("Cart - 1", app.Text("itemNameTextView"));
			app.Tap("weightButton");
			Scan(app, Box, ScanDataCollection.LabelType.Code128);
			Assert.Equal("New weight - 12650", app.Text("itemWeightTextView"));
			app.Tap("saveButton");
			Assert.Equal("Current weight - 12650", app.Text("lastWeightTextView"));
			Assert.Equal(12650, app.Server.State.Carts.First(c => c.barcode == Cart).weight);
		}

		[Fact]
		public void S5_ItemWeightFromTheBoxIsAddedAsASample()
		{
			using var app = SignedIn(s => s.SetWaveWeight(Box, 1047));
			Scan(app, Milk);
			app.Tap("weightButton");
			// boxWeightButton keeps the item and waits for the box; save then adds the box's
			// reading as a sample.
			app.Tap("boxWeightButton");
			Assert.Equal("Milk 3% 1L", app.Text("itemNameTextView"));
			Scan(app, Box, ScanDataCollection.LabelType.Code128);
			Assert.Equal("New weight - 1047", app.Text("itemWeightTextView"));
			app.Tap("saveButton");
			Assert.Equal(1047, app.Server.State.Find(Milk).samples.Single().weight);
			app.Back();
			Assert.Equal("1", app.Text("itemCountTextView"));
			Assert.Equal("1047", app.Text("lastWeightTextView"));
		}

		[Fact]
		public async Task S6_SettingsChangeTheServer()
		{
			using var app = SignedIn();
			await using var other = await ServerHost.StartAsync();
			// Settings are reached from the sign-in screen after back and need the staff password.
			// Signing in again afterwards goes to the other server.
			app.Back();
			app.Tap("settingsButton");
			app.Type("hiddenDialogET", "1234");
			app.Tap("dialogOkButton");
			Assert.Equal("GarnonoSettingsView", app.Screen);
			app.Type("serverIpEditText", other.BaseUrl);
			app.Tap("saveButton");
			app.Back();
			app.Tap("signInButton");
			Assert.Equal("Dana", other.State.Samplers.Single().name);
		}

		[Fact]
		public void SignInWithoutANameIsRefused()
		{
			using var app = new App(null, typeof(GarnonoSplashScreenView));
			// An empty name is refused, and no sampler is created.
			app.Tap("signInButton");
			Assert.Equal("Name needed Enter your name to sign in.", app.Popup);
			app.Answer("OK");
			Assert.Equal("SamplingSignInView", app.Screen);
			Assert.Empty(app.Server.State.Samplers);
		}

		[Fact]
		public void NothingToWeighBeforeAScanOrAfterAFailedOne()
		{
			using var app = SignedIn();
			app.Tap("weightButton");
			Assert.Equal("No item scanned Scan an item or a cart first.", app.Popup);
			app.Answer("OK");
			Scan(app, Milk);
			// A failed cart scan clears the milk scanned before it, so weighing again has nothing
			// to weigh.
			Scan(app, "7430000000099743", ScanDataCollection.LabelType.Code128);
			Assert.StartsWith("Cart not found", app.Popup);
			app.Answer("OK");
			app.Tap("weightButton");
			Assert.StartsWith("No item scanned", app.Popup);
		}

		[Fact]
		public void UnknownItemIsSampledAsNewOnlyWhenTheSamplerAgrees()
		{
			using var app = SignedIn();
			Scan(app, Unknown);
			Assert.StartsWith("Item not found", app.Popup);
			// Cancel leaves nothing to weigh. OK opens the weight screen for the unknown barcode,
			// whose samples go to LooseSamples under that barcode and not to the milk scanned just
			// before.
			app.Answer("Cancel");
			app.Tap("weightButton");
			Assert.StartsWith("No item scanned", app.Popup);
			app.Answer("OK");
			Scan(app, Milk);
			Scan(app, Unknown);
			app.Answer("OK");
			Assert.Equal("GarnonoWeightView", app.Screen);
			Keys(app, "300");
			app.Tap("addSampleButton");
			Assert.Equal(300, app.Server.State.LooseSamples[Unknown].Single().weight);
			Assert.Empty(app.Server.State.Find(Milk).samples);
		}

		[Fact]
		public void WeightsMustBeGramsAboveZeroAndDeletingNeedsASample()
		{
			using var app = SignedIn();
			Scan(app, Milk);
			app.Tap("weightButton");
			// Deleting with no samples and adding a zero weight are both refused. A hand-typed
			// weight must be digits, so "1o4" is illegal and 1042 is saved.
			app.Tap("deleteLastButton");
			Assert.Equal("No sample There is no sample to delete.", app.Popup);
			app.Answer("OK");
			Keys(app, "0");
			app.Tap("addSampleButton");
			Assert.Equal("No weight Enter a weight above zero.", app.Popup);
			app.Answer("OK");
			app.Tap("manualWeightButton");
			app.Type("Edit", "1o4");
			app.Answer("Approve");
			Assert.StartsWith("Illegal weight", app.Popup);
			app.Answer("OK");
			app.Tap("manualWeightButton");
			app.Type("Edit", "1042");
			app.Answer("Approve");
			Assert.Equal(1042, app.Server.State.Find(Milk).samples.Single().weight);
		}

		[Fact]
		public void SettingsNeedTheStaffPassword()
		{
			using var app = SignedIn();
			app.Back();
			app.Tap("settingsButton");
			// A wrong password keeps the sign-in screen.
			app.Type("hiddenDialogET", "9999");
			app.Tap("dialogOkButton");
			Assert.StartsWith("Wrong password", app.Popup);
			Assert.Equal("SamplingSignInView", app.Screen);
		}
	}
}
