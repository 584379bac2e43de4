// Stands in for the MivaLin backend: the endpoints the app calls (shared/reference/server.md §3), plus the card-payment
// provider the stores' mpConnectivityDetails name, the app's update package, and stand-in calls to put a weight on a wave
// and to have the store's POS take an order's payment.
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivaLin.Server.Model;

namespace MivaLin.Server
{
	public static class Endpoints
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static void Map(WebApplication app, ServerState s)
		{
			app.Use((c, next) => { ServerState.RequestBase.Value = c.Request.Scheme + "://" + c.Request.Host; return next(c); });
			void Post(string path, Func<JsonNode, HttpContext, IResult> f) => app.MapPost(path, c => Run(s, c, text => f(Parse(text), c)));
			void Get(string path, Func<JsonNode, HttpContext, IResult> f) => app.MapGet(path, c => Run(s, c, text => f(Parse(text), c)));
			Func<JsonNode, HttpContext, IResult> OrderAnswer(Func<JsonNode, (Order, int?)> f) => (b, c) => { var (o, warn) = f(b); return Wrap("order", o, warn ?? Inactive(o)); };

			// Customer start-up
			Post("/services/v3/customer/signin", (b, c) => Wrap("appUser", s.SignIn(Str(b["uuid"]), b["profile"])));
			Post("/services/configbycategory", (b, c) => Json(Str(b) == "mobile_category"
				? s.Config.Select(kv => new { category = "mobile_category", name = kv.Key, value = kv.Value }) : Enumerable.Empty<object>()));
			Post("/services/order/lookup", (b, c) => Wrap("order", s.OpenOrderOf(Long(b["userId"]))));

			// Order building
			Post("/services/v3/order/scan/cart", OrderAnswer(b => s.ScanCart(OptLong(b["orderId"]), Long(b["appUserId"]), Str(b["cartBarcode"]), Str(b["action"]))));
			Post("/services/v3/order/scan/item", OrderAnswer(b => (s.AddItem(Long(b["orderId"]), Str(b["barcode"]), Int(b["quantity"], 1), false), null)));
			Post("/services/v3/order/scan/item/admin", OrderAnswer(b => (s.AddItem(Long(b["orderId"]), Str(b["barcode"]), Int(b["quantity"], 1), true), null)));
			Post("/services/v3/order/delete/item", OrderAnswer(b => (s.DeleteItem(Long(b["orderId"]), Str(b["barcode"]),
				b["quantity"] == null ? null : Int(b["quantity"], 1), Str(b["removeAll"]) == "true"), null)));
			Post("/services/v3/order/sync", OrderAnswer(b => (s.Sync(Long(b["orderId"]), (b["scannedItems"] as JsonArray ?? new JsonArray())
				.Select(n => (Str(n["scannedBarcode"]) ?? Str(n["item"]?["barcode"]), Int(n["quantity"], 0)))), null)));
			Post("/services/basketcalculation", (b, c) => { var o = s.OrderById(Long(b)); s.Recalc(o); return Json(o); });
			Get("/services/order/{id:long}", (b, c) => Wrap("order", s.OrderById(Long(c, "id"))));

			// Checkout: waves and payment
			Post("/services/wave/scan", OrderAnswer(b => s.ScanWave(Long(b["orderId"]), Str(b["scannedBarcode"]), Int(b["cartNumber"], 1))));
			Post("/services/order/validate", OrderAnswer(b => s.Validate(Long(b["orderId"]), Str(b["scannedBarcode"]))));
			Post("/services/maintenance/find/packs", (b, c) =>
			{
				s.Store(Long(b));
				return Json(s.Items.Where(i => i.bag).Select(i => new Line { id = i.id, item = i, scannedBarcode = i.barcode, unitPrice = i.price, price = i.price }));
			});
			Post("/services/v2/order/post", (b, c) => Wrap("order", s.PostToCashier(Long(b))));
			Post("/services/order/pay", (b, c) => Wrap("order", s.Pay(Long(b["orderId"]), Str(b["paymentAuthNo"]), Dbl(b["amount"]))));
			Post("/services/maintenance/save/token", (b, c) => Wrap("paymentData", s.SaveToken(b.Deserialize<PaymentData>(ServerState.Json))));
			foreach (var prefix in new[] { "/services", "/services/metro" })
			{
				Get(prefix + "/invoice", (b, c) => Results.Bytes(Invoice.Pdf(PaidOrder(s, c)), "application/pdf"));
				app.MapGet(prefix + "/invoiceImg", c => Run(s, c, text =>
				{
					var o = s.Orders.FirstOrDefault(x => x.id.ToString() == c.Request.Query["orderId"] && x.status == "Paid");
					return o == null ? Results.NotFound() : Results.Bytes(Invoice.Png(o), "image/png");
				}));
			}

			// Other customer calls
			Post("/services/mobile/releaseorder/", (b, c) => Wrap("order", s.Release(Long(b))));
			Post("/services/v2/order/push", (b, c) => Wrap("order", s.Push(Long(b))));
			Post("/services/v2/order/recovery", (b, c) => Wrap("order", s.Recover(Long(b["orderId"]), Long(b["appUserId"]))));
			Post("/services/order/historical/paid", (b, c) => Json(s.Orders.Where(o => o.appUser.id == Long(b) && o.status == "Paid").OrderByDescending(o => o.checkoutTime)));
			Post("/services/v2/scan/customer/lite", (b, c) =>
			{
				var o = s.OrderById(Long(b["orderId"]));
				o.memberId = o.appUser.memberId = Str(b["memberId"]);
				return Wrap("order", o);
			});
			Post("/services/order/rate", (b, c) => { s.OrderById(Long(c, "orderId")).rating = b; return Wrap(null, null); });

			// Admin and operator
			Post("/services/v2/admin/auth/{uuid}", (b, c) => Json(User(s.Admins.FirstOrDefault(a => a.password == Str(b)))));
			Post("/services/v2/store/activity/user", (b, c) => Wrap("storeActivities", s.Admin(Long(b["userId"])).stores.Select(s.Store).Select(st => new
				{ store = st, orderCounter = new { inProcess = s.Orders.Count(o => o.store == st && o.Open) } })));
			Post("/services/order/header", (b, c) => Wrap("orders", s.Orders
				.Where(o => (b["storeId"] == null || o.store.id == Long(b["storeId"])) && (string.IsNullOrEmpty(Str(b["cartBarcode"])) || o.carts.Any(k => k.barcode == Str(b["cartBarcode"]))))
				.Select(o => new { o.id, o.status, o.totalPrice, o.totalItems, o.validation, o.interventionResults, isActive = o.Open })));
			Get("/services/v2/admin/hijack", (b, c) => Json(s.Hijack(Long(c, "userId"), Long(c, "orderId"))));
			Get("/services/order/{id:long}/lite", (b, c) => Json(s.OrderById(Long(c, "id"))));
			Post("/services/stores/waves/count", (b, c) => Results.Text(s.Waves.Count(w => w.storeId == Long(b)).ToString(Inv)));
			Post("/services/box/getbystoreid", (b, c) => Json(s.Waves.Where(w => w.storeId == Long(b))));
			Post("/services/admin/unapproved", (b, c) => Json(s.Orders.Where(o => o.Open && (b == null || o.store.id == Long(b)))
				.SelectMany(o => o.interventionResults).Where(i => i.approvalRequired && !i.approved)));
			Post("/services/admin/unapproved/order", (b, c) => Json(s.OrderById(Long(b)).interventionResults.Where(i => i.approvalRequired && !i.approved)));
			Post("/services/v2/administration/intervention/approve", (b, c) => Json(b is JsonObject
				? s.Approve(Long(b["id"]), Str(b["approverId"])) : s.Approve(Long(b), null)));

			// Sampling
			Post("/services/sampler/signin", (b, c) => Json(User(s.Sampler(Str(b["userName"]), Str(b["name"])))));
			Post("/services/v2/itemforsamples", (b, c) => Samples(s.Find(Str(b)) ?? throw new Fail(Codes.ItemNotFound, "No item " + Str(b))));
			Get("/services/cart", (b, c) => Json(s.Cart(c.Request.Query["barcode"])));
			Post("/services/v2/sample/item/{itemId}", (b, c) =>
			{
				var i = ItemById(s, c);
				s.AddSample(i.samples, Dbl(b["weight"]), i.barcode, OptLong(b["samplerId"]));
				return Samples(i);
			});
			Post("/services/v2/sample/item", (b, c) =>
			{
				var bc = Str(b["barcode"]);
				s.AddSample(s.LooseSamples.TryGetValue(bc, out var l) ? l : s.LooseSamples[bc] = new(), Dbl(b["weight"]), bc, OptLong(b["samplerId"]));
				return Samples(null, bc, s.LooseSamples[bc]);
			});
			Get("/services/v2/delete/lastsample/item/{itemId}", (b, c) =>
			{
				var i = ItemById(s, c);
				if (i.samples.Count > 0)
					i.samples.RemoveAt(i.samples.Count - 1);
				return Samples(i);
			});
			Post("/services/v2/delete/lastsample/item", (b, c) =>
			{
				if (s.LooseSamples.TryGetValue(Str(b), out var l) && l.Count > 0)
					l.RemoveAt(l.Count - 1);
				return Samples(null, Str(b), l);
			});
			Post("/services/cart/add", (b, c) =>
			{
				var cart = s.Cart(Str(b["barcode"]));
				cart.weight = Dbl(b["weight"]);
				return Json(cart);
			});

			// Boxes (waves) by barcode or id: the sampling kiosk and the operator's box screen
			Post("/services/box/getweight", (b, c) => Results.Text((s.Wave(Str(b)).put ?? 0).ToString(Inv)));
			Post("/services/box/getimage", (b, c) => { var w = s.Wave(Str(b)); return Results.Bytes(Invoice.Png(new[] { w.id.ToString(), (w.put ?? 0).ToString(Inv) }), "image/png"); });
			Post("/services/box/reset", (b, c) => { var w = s.Wave(Str(b)); w.put = null; w.scale.lastWeight = 0; return Wrap(null, null); });
			Post("/services/box/reboot", (b, c) => { var w = s.Wave(Str(b)); w.put = null; w.scale.lastWeight = 0; w.online = true; return Wrap(null, null); });

			// The app's update package (its apkLink resource), which the nightly update job downloads
			app.MapGet("/mivalin.apk", () => Results.Bytes(Apk, "application/vnd.android.package-archive"));

			// Not the app's: the store's POS takes the payment of an order sent (or pushed) to it
			Post("/standin/pos/{orderId}/pay", (b, c) => { s.PayAtPos(Long(c, "orderId")); return Wrap(null, null); });

			// Not the app's: a run or test puts a weight (grams, or null to take it off) on a wave
			Post("/standin/waves/{barcode}/weight", (b, c) =>
			{
				s.Wave(c.Request.RouteValues["barcode"].ToString()).put = b == null ? null : Dbl(b);
				return Wrap(null, null);
			});

			// The card-payment provider (form posts from VerifonePaymentService)
			app.MapPost("/standin/billing/3ds", c => Run(s, c, text =>
				Results.Content(s.ThreeDSecure(k => Form(text).FirstOrDefault(p => p.Key == k).Value), "text/html; charset=utf-8")));
			app.MapPost("/standin/billing/payment", c => Run(s, c, text => Results.Text(s.Payment(Form(text)), "application/json")));
		}

		// Every call: the body read whole, the work done under the state's lock, a failure answered in the app's error envelope.
		static async Task Run(ServerState s, HttpContext c, Func<string, IResult> f)
		{
			var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
			IResult r;
			try
			{
				lock (s)
					r = f(text);
			}
			catch (Fail e)
			{
				r = Header("Error", e.Code, e.Message);
			}
			catch (Exception e)
			{
				r = Header("Error", Codes.General, e.Message);
			}
			await r.ExecuteAsync(c);
		}

		// An APK is a zip archive: this one holds only its manifest.
		static readonly byte[] Apk = MakeApk();

		/// <summary>
		/// The archive written here holds a plain-text manifest and nothing else, whereas a built
		/// Android package carries a binary AndroidManifest.xml together with compiled code and
		/// resources. The bytes can be downloaded, but they are not a package that a device can
		/// install.
		/// </summary>
		static byte[] MakeApk()
		{
			var apk = new MemoryStream();
			using (var zip = new ZipArchive(apk, ZipArchiveMode.Create))
			using (var manifest = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open()))
				manifest.Write("<manifest package=\"com.mivalin.android\" />");
			return apk.ToArray();
		}

		static JsonNode Parse(string text) => text.Trim().Length == 0 ? null : JsonNode.Parse(text);

		static IResult Json(object o) => Results.Text(JsonSerializer.Serialize(o, ServerState.Json), "application/json; charset=utf-8");

		static IResult Header(string status, int? code, string message, string field = null, object value = null)
		{
			// an unapproved intervention is an Approve-level error: the app's menus answer that level with "go to interventions"
			var level = code == null ? null : code == Codes.UnapprovedIntervention ? "Approve" : status;
			var answer = new Dictionary<string, object> { ["header"] = new { status, code, level, message, description = message } };
			if (field != null)
				answer[field] = value;
			return Json(answer);
		}

		// {"header":{"status":"Ok"},field:value}, or a Warning header the app handles and then reads the value.
		static IResult Wrap(string field, object value, int? warn = null) => Header(warn == null ? "Ok" : "Warning", warn, warn switch
		{
			Codes.OrderNotYetValidated => "More carts to weigh",
			Codes.OrderPushed => "The order was pushed to the POS",
			Codes.OrderWithoutCart => "The order has no cart",
			Codes.AdminServiceInactive => "Ordering is inactive in this store",
			_ => null
		}, field, value);

		static int? Inactive(Order o) => o != null && o.store.isOrderingInactive ? Codes.AdminServiceInactive : null;

		static object User(Admin a) => a == null ? null : new { a.id, roles = a.roles.Select(r => new { Name = r }), a.userName, a.name };

		static IResult Samples(Item i, string barcode = null, List<Sample> loose = null) => Json(new { itemId = i?.id, barcode = i?.barcode ?? barcode,
			description = i?.name, samples = i?.samples ?? loose ?? new List<Sample>() });

		static Order PaidOrder(ServerState s, HttpContext c)
		{
			var o = s.Orders.FirstOrDefault(x => x.id.ToString() == c.Request.Query["orderId"]);
			return o?.status == "Paid" ? o : throw new Fail(Codes.HistoryInvoiceNotFound, "No invoice for order " + c.Request.Query["orderId"]);
		}

		static Item ItemById(ServerState s, HttpContext c) =>
			s.Items.FirstOrDefault(i => i.id == c.Request.RouteValues["itemId"]?.ToString()) ?? throw new Fail(Codes.ItemNotFound, "No item " + c.Request.RouteValues["itemId"]);

		static List<KeyValuePair<string, string>> Form(string body) => body.Split('&', StringSplitOptions.RemoveEmptyEntries)
			.Select(p => p.Split('=', 2)).Select(p => new KeyValuePair<string, string>(WebUtility.UrlDecode(p[0]), WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""))).ToList();

		static string Str(JsonNode n) => n?.ToString();
		static long Long(JsonNode n) => long.Parse(n?.ToString() ?? throw new FormatException("A number is missing"), Inv);
		static long? OptLong(JsonNode n) => n == null ? null : Long(n);
		static int Int(JsonNode n, int missing) => n == null ? missing : int.Parse(n.ToString(), Inv);
		static double Dbl(JsonNode n) => double.Parse(n?.ToString() ?? throw new FormatException("A number is missing"), Inv);
		static long Long(HttpContext c, string name) => long.Parse((c.Request.RouteValues[name] ?? c.Request.Query[name].ToString()).ToString(), Inv);
	}
}
