// Stands in for the MivaLin backend: its in-memory state and the work done on it (orders, weighing, billing, invoices).
using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using MivaLin.Server.Model;

namespace MivaLin.Server
{
	public class ServerState
	{
		public static readonly AsyncLocal<string> RequestBase = new();
		public static readonly JsonSerializerOptions Json = new() { IncludeFields = true, PropertyNameCaseInsensitive = true,
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, ReadCommentHandling = JsonCommentHandling.Skip };
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// Read from data.json; a test may change any of them.
		public Dictionary<string, string> Config = new();	// the "mobile_category" answer (allow_multiple_carts, showMinimalMenuOnly)
		public List<Store> Stores = new();
		public List<Cart> Carts = new();
		public List<Wave> Waves = new();
		public List<Item> Items = new();
		public List<Admin> Admins = new();
		public double WeightThreshold = 30;		// grams a weighing may differ from the expected weight
		public string MinClientVersion;			// sign-in with an older profile.appVersion answers IncompatibleClientVersion
		[JsonIgnore] public bool ApprovePayments;	// the card-payment stand-in declines until a test sets this (never from data.json)

		public List<AppUser> Users = new();
		public List<Order> Orders = new();
		public List<Admin> Samplers = new();
		public Dictionary<string, List<Sample>> LooseSamples = new();
		long nextId = 1000;
		readonly Dictionary<string, (string token, string dateval, string last4)> subscribers = new();
		readonly Dictionary<string, long> authorized = new(), captured = new();
		readonly HashSet<string> issued3ds = new();

		public static ServerState Load(string path)
		{
			var s = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(path), Json);
			foreach (var c in s.Carts)
				c.store = s.Stores.First(t => t.id == c.storeId);
			return s;
		}

		public void SetWaveWeight(string barcode, double? grams) { lock (this) Wave(barcode).put = grams; }

		// The store's POS (cashier) takes the payment of an order sent to it.
		public void PayAtPos(long orderId)
		{
			lock (this)
			{
				var o = OrderById(orderId);
				if (!o.Open || (o.status != "Pending" && !o.pushed))
					throw new Fail(Codes.PostOrderToStore, "Order " + orderId + " is not at the cashier");
				Paid(o);
			}
		}

		public Item Find(string barcode) => Items.FirstOrDefault(i => i.barcode == barcode || i.additionalIdentifiers.Any(a => a.code == barcode));
		public Order OrderById(long id) => Orders.FirstOrDefault(o => o.id == id) ?? throw new Fail(Codes.OrderResponseError, "No order " + id);
		public Order OpenOrderOf(long userId) => Orders.LastOrDefault(o => o.appUser.id == userId && o.Open);
		public AppUser User(long id) => Users.FirstOrDefault(u => u.id == id) ?? throw new Fail(Codes.General, "No user " + id);
		public Admin Admin(long id) => Admins.FirstOrDefault(a => a.id == id) ?? throw new Fail(Codes.General, "No admin " + id);
		public Store Store(long id) => Stores.FirstOrDefault(s => s.id == id) ?? throw new Fail(Codes.General, "No store " + id);
		public Cart Cart(string barcode) => Carts.FirstOrDefault(c => c.barcode == barcode) ?? throw new Fail(Codes.CartNotFound, "No cart " + barcode);
		public Wave Wave(string barcodeOrId) => Waves.FirstOrDefault(w => w.barcode == barcodeOrId || w.id.ToString() == barcodeOrId) ?? throw new Fail(Codes.General, "No wave " + barcodeOrId);

		Order Changeable(long id)
		{
			var o = OrderById(id);
			if (o.status == "Pending")
				throw new Fail(Codes.AdviceNoteAlreadySent, "Order " + id + " was sent to the cashier");
			if (!o.Open)
				throw new Fail(Codes.OrderResponseError, "Order " + id + " is " + o.status);
			return o;
		}

		public AppUser SignIn(string uuid, JsonNode profile)
		{
			var version = profile?["appVersion"]?.ToString();
			Version V(string x) => Version.TryParse(x != null && !x.Contains('.') ? x + ".0" : x, out var v) ? v : new Version(0, 0);
			if (MinClientVersion != null && V(version) < V(MinClientVersion))
				throw new Fail(Codes.IncompatibleClientVersion, "Version " + version + " is older than " + MinClientVersion);
			if (string.IsNullOrEmpty(uuid))
				throw new Fail(Codes.General, "No uuid");
			var u = Users.FirstOrDefault(x => x.uuid == uuid);
			if (u == null)
				Users.Add(u = new AppUser { id = ++nextId, uuid = uuid });
			u.profile = profile;
			u.phone = profile?["phone"]?.ToString() ?? u.phone;
			return u;
		}

		// Opens the user's order with the cart, adds it, replaces the carts with it or removes it.
		public (Order, int?) ScanCart(long? orderId, long userId, string barcode, string action)
		{
			var user = User(userId);
			var cart = Cart(barcode);
			var o = Orders.FirstOrDefault(x => x.id == orderId && x.Open) ?? OpenOrderOf(userId);
			if (o?.status == "Pending")
				throw new Fail(Codes.AdviceNoteAlreadySent, "Order " + o.id + " was sent to the cashier");
			if (action is "2" or "Remove")
			{
				if (o == null || !o.carts.Remove(cart))
					throw new Fail(Codes.CartNotFound, "Cart " + barcode + " is not in the order");
				Invalidate(o);
				return (o, o.carts.Count == 0 ? Codes.OrderWithoutCart : null);
			}
			var live = Orders.FirstOrDefault(x => x.Open && x.carts.Contains(cart));
			if (live != null && live != o)
				throw new Fail(Codes.OrderLive, "Cart " + barcode + " is in live order " + live.id);
			if (o == null)
				Orders.Add(o = new Order { id = ++nextId, appUser = user, store = cart.store });
			else if (o.store.id != cart.storeId)
				throw new Fail(Codes.CartNotFound, "Cart " + barcode + " belongs to another store");
			if (action is "1" or "REPLACE_CART")
				o.carts.Clear();
			if (!o.carts.Contains(cart))
				o.carts.Add(cart);
			Invalidate(o);
			return (o, null);
		}

		public Order AddItem(long orderId, string barcode, int quantity, bool admin)
		{
			var o = Changeable(orderId);
			if (barcode.StartsWith("9901"))
				throw new Fail(Codes.CouponIsScanned, "Coupon " + barcode + " is not an item");
			var item = Find(barcode) ?? throw new Fail(Codes.ItemNotFound, "No item " + barcode);
			Put(o, item, barcode, quantity);
			if (item.ageRestriction && !o.interventionResults.Any(i => i.arguments == item.barcode))
				o.interventionResults.Add(new Intervention { id = ++nextId, orderId = o.id, approvalRequired = true, approved = admin,
					approverId = admin ? "admin" : null, message = "Age restricted: " + item.name, arguments = item.barcode, items = { item } });
			if (!item.bag)
				Invalidate(o);
			Recalc(o);
			return o;
		}

		public Order DeleteItem(long orderId, string barcode, int? quantity, bool removeAll)
		{
			var o = Changeable(orderId);
			var l = o.items.FirstOrDefault(x => x.scannedBarcode == barcode) ?? throw new Fail(Codes.ItemNotFound, barcode + " is not in the order");
			l.quantity = removeAll ? 0 : l.quantity - (quantity ?? 1);
			if (!l.item.bag)
				Invalidate(o);
			Recalc(o);
			return o;
		}

		// The client's offline list replaces the order's items; barcodes the store can't price become itemErrors.
		public Order Sync(long orderId, IEnumerable<(string barcode, int quantity)> lines)
		{
			var o = Changeable(orderId);
			o.items.Clear();
			foreach (var (bc, q) in lines.Where(l => l.barcode != null && l.quantity > 0))
				Put(o, (bc.StartsWith("9901") ? null : Find(bc)) ?? new Item { barcode = bc, name = bc }, bc, q);
			Invalidate(o);
			Recalc(o);
			return o;
		}

		Line Put(Order o, Item item, string barcode, int quantity)
		{
			var l = o.items.FirstOrDefault(x => x.scannedBarcode == barcode);
			if (l == null)
				o.items.Add(l = new Line { id = (++nextId).ToString(), item = item, scannedBarcode = barcode, unitPrice = item.price, ageRestriction = item.ageRestriction });
			l.quantity += quantity;
			l.scanTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			foreach (var x in o.items)
				x.clicked = x == l;
			return l;
		}

		void Invalidate(Order o)
		{
			if (o.status == "Validated")
				o.status = "InProgress";
		}

		public void Recalc(Order o)
		{
			o.items.RemoveAll(l => l.quantity <= 0);
			for (int i = 0; i < o.items.Count; i++)
			{
				o.items[i].pos = i;
				o.items[i].price = Math.Round(o.items[i].unitPrice * o.items[i].quantity, 2);
			}
			o.totalItems = o.items.Sum(l => l.quantity);
			o.totalPrice = o.totalGrossPrice = Math.Round(o.items.Sum(l => l.price), 2);
			o.itemErrors = o.items.Where(l => l.item.id == null).Select(l => new ItemError { barcode = l.scannedBarcode, imageName = l.scannedBarcode, error = "Item not found",
				description = "The store has no item " + l.scannedBarcode, errorCode = Codes.ItemNotFound }).ToList();
		}

		// What the order should weigh: its carts plus its items' weight signatures.
		public double Expected(Order o) => o.carts.Sum(c => c.weight) + o.items.Sum(l => l.item.Avg * l.quantity);

		Wave WaveOf(Order o, string barcode)
		{
			var w = Wave(barcode);
			if (w.storeId != o.store.id || !w.online)
				throw new Fail(Codes.General, "Wave " + barcode + " is not an online wave of store " + o.store.id);
			return w;
		}

		// One cart on the wave: the wave reads the weight put on it, or with none, what this cart of the order should weigh.
		public (Order, int?) ScanWave(long orderId, string barcode, int cartNumber)
		{
			var o = Changeable(orderId);
			var w = WaveOf(o, barcode);
			if (cartNumber <= 1)
				o.validation.currentValidation = new ValidationDetails();
			var data = o.validation.currentValidation.validationData;
			double reading = w.put ?? (data.Count + 1 < o.carts.Count ? o.carts[data.Count].weight : Expected(o) - data.Sum(d => d.weight));
			w.scale.lastWeight = reading;
			data.Add(new Weighing { weight = reading });
			return (o, data.Count < o.carts.Count ? Codes.OrderNotYetValidated : null);
		}

		// The weighings against the expected weight; heavier than the threshold allows suggests the catalogue items that fit the gap.
		public (Order, int?) Validate(long orderId, string barcode)
		{
			var o = Changeable(orderId);
			WaveOf(o, barcode);
			if (o.pushed)
				return (o, Codes.OrderPushed);
			var v = o.validation.currentValidation;
			if (v.validationData.Count == 0 || v.validationData.Count < o.carts.Count)
				return (o, Codes.OrderNotYetValidated);
			double measured = v.validationData.Sum(d => d.weight), expected = Expected(o), gap = measured - expected, t = WeightThreshold;
			Func<double, double> p = d => Math.Exp(-d * d / (2 * t * t));
			v.gaussianValidatorResult = new Gaussian { grossWeight = expected, realWeight = measured, stdDev = t };
			v.probability = p(gap);
			v.isSuccessfull = Math.Abs(gap) <= t;
			v.possibleMissingItems = gap <= t ? new() : Items.Where(i => !i.bag && i.Avg > 0 && Math.Round(gap / i.Avg) is >= 1 and <= 5)
				.Select(i => new Guess { qty = (long)Math.Round(gap / i.Avg), missingProbability = p(Math.Round(gap / i.Avg) * i.Avg - gap),
					scannedItem = new Line { id = i.id, item = i, scannedBarcode = i.barcode, unitPrice = i.price, price = i.price } })
				.Where(g => g.missingProbability >= p(t)).OrderByDescending(g => g.missingProbability).Take(5).ToList();
			o.validation.details.Add(v);
			o.validation.lastValidation = v;
			o.netWeight = measured;
			o.weightGap = gap;
			o.calculatedProbability = v.probability.ToString("0.###", Inv);
			if (v.isSuccessfull)
				o.status = "Validated";
			return (o, null);
		}

		public Order PostToCashier(long id)
		{
			var o = OrderById(id);
			if (o.status is "Pending" or "Paid")
				throw new Fail(Codes.AdviceNoteAlreadySent, "Order " + id + " was already sent");
			if (o.status != "Validated" && !(o.pushed && o.Open))
				throw new Fail(Codes.PostOrderToStore, "Order " + id + " is not validated");
			if (o.interventionResults.Any(i => i.approvalRequired && !i.approved))
				throw new Fail(Codes.UnapprovedIntervention, "Order " + id + " has an unapproved intervention");
			o.status = "Pending";
			return o;
		}

		public Order Push(long id)
		{
			var o = OrderById(id);
			if (!o.Open || o.pushed)
				throw new Fail(o.pushed ? Codes.OrderPushed : Codes.OrderResponseError, "Order " + id + " can't be pushed");
			if (o.interventionResults.Any(i => i.approvalRequired && !i.approved))
				throw new Fail(Codes.UnapprovedIntervention, "Order " + id + " has an unapproved intervention");
			o.pushed = true;
			return o;
		}

		public Order Release(long userId)
		{
			var o = OpenOrderOf(userId);
			if (o != null)
				o.status = "Cancelled";
			return o;
		}

		public Order Recover(long orderId, long userId)
		{
			var o = OrderById(orderId);
			if (!o.Open)
				throw new Fail(Codes.OrderRecovery, "Order " + orderId + " is " + o.status);
			var user = User(userId);
			var mine = OpenOrderOf(userId);
			if (mine != null && mine != o)
				mine.status = "Cancelled";
			o.appUser = user;
			return o;
		}

		public Order Hijack(long adminId, long orderId)
		{
			var a = Admin(adminId);
			var o = OrderById(orderId);
			if (!o.Open || !a.stores.Contains(o.store.id))
				throw new Fail(Codes.OrderResponseError, "Order " + orderId + " is not open in a store of " + a.userName);
			if (o.pushed)
				throw new Fail(Codes.OrderPushed, "Order " + orderId + " was pushed to the POS");
			return o;
		}

		void Paid(Order o)
		{
			o.status = "Paid";
			o.checkoutTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		// order/pay: only a payment the card provider captured, for the order's amount.
		public Order Pay(long orderId, string authNo, double amount)
		{
			var o = Changeable(orderId);
			long cents = (long)Math.Round(amount * 100);
			if (authNo == null || !captured.TryGetValue(authNo, out var c) || c != cents || cents != (long)Math.Round(o.totalPrice * 100))
				throw new Fail(Codes.General, "No captured payment " + authNo + " of " + amount + " for order " + orderId);
			captured.Remove(authNo);
			o.paymentAuthNo = authNo;
			Paid(o);
			return o;
		}

		public PaymentData SaveToken(PaymentData d)
		{
			if (!subscribers.Values.Any(s => s.token == d.token))
				throw new Fail(Codes.General, "Unknown card token");
			d.id = ++nextId;
			return User(d.appUserId).paymentData = d;
		}

		public Intervention Approve(long id, string approverId)
		{
			var i = Orders.SelectMany(o => o.interventionResults).FirstOrDefault(x => x.id == id) ?? throw new Fail(Codes.General, "No intervention " + id);
			i.approved = true;
			i.approvalRequired = false;	// the app reads approvalRequired as "still awaiting a staff member"
			i.approverId = approverId ?? i.approverId;
			return i;
		}

		public Admin Sampler(string userName, string name)
		{
			var s = Samplers.FirstOrDefault(x => x.userName == userName);
			if (s == null)
				Samplers.Add(s = new Admin { id = ++nextId, userName = userName });
			s.name = name ?? s.name;
			return s;
		}

		public List<Sample> AddSample(List<Sample> samples, double weight, string barcode, long? samplerId)
		{
			samples.Add(new Sample { id = ++nextId, weight = weight, barcode = barcode, samplerId = samplerId });
			return samples;
		}

		// The card-payment provider (Paybox/Verifone) stand-in, 3-D Secure page: refused unless ApprovePayments.
		public string ThreeDSecure(Func<string, string> f)
		{
			// Approval here rests only on ApprovePayments, a store with the given merchant id and
			// a non-empty card number; no cardholder is authenticated, as a real 3-D Secure check
			// would do, and the page shown is just the hidden return form.
			bool ok = ApprovePayments && Stores.Any(s => s.mpConnectivityDetails?.merchantId == f("IdMerchant")) && !string.IsNullOrEmpty(f("CCNumber"));
			string id3d = ok ? Guid.NewGuid().ToString("N") : "";
			if (ok)
				issued3ds.Add(id3d);
			string Input(string n, string v) => "<input type=\"hidden\" name=\"" + n + "\" value=\"" + v?.Replace("\"", "&quot;") + "\"/>";
			return "<html><body><form method=\"post\" action=\"" + f("URLRetour")?.Replace("\"", "&quot;") + "\">" + Input("StatusPBX", ok ? "Autorisation à faire" : "Refus")
				+ Input("ID3D", id3d) + Input("IdSession", f("IdSession")) + "</form></body></html>";
		}

		// The provider's payment call: checks the store's HMAC, then answers CODEREPONSE 00000 (approved), 00105 (refused) or 00006 (access refused).
		public string Payment(List<KeyValuePair<string, string>> form)
		{
			string F(string k) => form.FirstOrDefault(p => p.Key == k).Value;
			string Answer(string code, params (string, string)[] more) =>
				JsonSerializer.Serialize(more.Prepend(("CODEREPONSE", code)).ToDictionary(x => x.Item1, x => x.Item2));
			var unsigned = new[] { "MODE", "REFABONNE", "NUMAPPEL", "NUMTRANS", "ID3D", "PORTEUR", "DATEVAL", "CVV", "HMAC" };
			var message = string.Join("&", form.Where(p => !unsigned.Contains(p.Key)).Select(p => p.Key + "=" + p.Value));
			var mp = Stores.Select(s => s.mpConnectivityDetails).FirstOrDefault(m => m != null && m.site == F("SITE") && m.rang == F("RANG"));
			if (mp == null || F("HMAC") != Convert.ToHexString(HMACSHA512.HashData(Convert.FromHexString(mp.hmacKey), Encoding.UTF8.GetBytes(message))))
				return Answer("00006");
			string porteur = F("PORTEUR") ?? "", refabonne = F("REFABONNE") ?? "", id3d = F("ID3D"), numtrans = (++nextId).ToString("D10");
			long.TryParse(F("MONTANT"), out long cents);
			subscribers.TryGetValue(refabonne, out var sub);
			// A card is accepted from its length and a CVV alone: no card-number, expiry or issuer
			// check is made, as a real card provider would make, so approval depends only on
			// ApprovePayments, the amount, the 3-D Secure id and the transaction type.
			bool card = porteur.Length >= 12 && !string.IsNullOrEmpty(F("CVV")), token = sub.token != null && sub.token == porteur;
			bool ok = ApprovePayments && cents > 0 && (id3d == null || issued3ds.Contains(id3d)) && F("TYPE") switch
			{
				"00056" => card,
				"00052" => token && authorized.Remove(F("NUMTRANS") ?? ""),
				"00053" => token,
				"00003" => card,
				_ => false
			};
			if (!ok)
				return Answer("00105");
			if (F("TYPE") == "00056")
			{
				sub = subscribers[refabonne] = ("TK" + Guid.NewGuid().ToString("N")[..14].ToUpperInvariant(), F("DATEVAL"), porteur[^4..]);
				authorized[numtrans] = cents;
			}
			else
				captured[numtrans] = cents;
			string last4 = sub.last4 ?? porteur[^4..];
			return Answer("00000", ("NUMTRANS", numtrans), ("NUMAPPEL", (++nextId).ToString("D10")), ("PORTEUR", sub.token ?? "XXXXXXXXXXXX" + last4),
				("DATEVAL", sub.dateval ?? F("DATEVAL")), ("PANMASQUE", last4), ("REFABONNE", refabonne));
		}
	}

	// The invoice of a paid order, as a one-page PDF and as a PNG (which also draws a box's camera picture).
	public static class Invoice
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static byte[] Pdf(Order o)
		{
			var lines = new List<string> { "MivaLin invoice", "Order " + o.id + "  " + DateTimeOffset.FromUnixTimeMilliseconds(o.checkoutTime ?? 0).ToString("dd/MM/yyyy HH:mm", Inv),
				"Store: " + o.store.name, "" };
			lines.AddRange(o.items.Select(l => l.quantity + " x " + l.item.name + "   " + l.price.ToString("0.00", Inv)));
			lines.AddRange(new[] { "", "Total: " + o.totalPrice.ToString("0.00", Inv), "Payment: " + (o.paymentAuthNo ?? "cashier") });
			var text = "BT /F1 11 Tf 50 800 Td 14 TL" + string.Concat(lines.Select(l => " (" + new string(l.Select(ch => ch < 128 ? ch : '?').ToArray())
				.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '")) + " ET";
			var objs = new[] { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
				"<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream" };
			var sb = new StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objs.Length; i++)
			{
				offsets.Add(sb.Length);
				sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
			}
			int xref = sb.Length;
			sb.Append("xref\n0 ").Append(objs.Length + 1).Append("\n0000000000 65535 f \n");
			foreach (var off in offsets)
				sb.Append(off.ToString("D10")).Append(" 00000 n \n");
			sb.Append("trailer\n<< /Size ").Append(objs.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			return Encoding.ASCII.GetBytes(sb.ToString());
		}

		// 3x5 digit glyphs, rows top down.
		static readonly string[] Font = { "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
			"111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111", "000000000000010" };

		// The order id, a row "quantity price" per line, and the total.
		public static byte[] Png(Order o) => Png(o.items.Select(l => l.quantity + " " + l.price.ToString("0.00", Inv))
			.Prepend(o.id.ToString()).Append(o.totalPrice.ToString("0.00", Inv)).ToList());

		// A grayscale PNG of rows of digits.
		public static byte[] Png(IList<string> rows)
		{
			int s = 3, w = 8 + rows.Max(r => r.Length) * 4 * s, h = 8 + rows.Count * 6 * s;
			var px = new byte[h * (w + 1)];
			Array.Fill(px, (byte)255);
			for (int y = 0; y < h; y++)
				px[y * (w + 1)] = 0;
			for (int r = 0; r < rows.Count; r++)
				for (int c = 0; c < rows[r].Length; c++)
				{
					int g = "0123456789.".IndexOf(rows[r][c]);
					for (int b = 0; g >= 0 && b < 15; b++)
						if (Font[g][b] == '1')
							for (int k = 0; k < s * s; k++)
								px[(4 + r * 6 * s + b / 3 * s + k / s) * (w + 1) + 1 + 4 + c * 4 * s + b % 3 * s + k % s] = 0;
				}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				zs.Write(px);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)~crc));
		}
	}
}
