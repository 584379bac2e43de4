// Stands in for the MivaLin backend: its data shapes. JSON names are the app's C# member names
// (src/Shared/Models/SmartOrder.cs, Shared.cs, Store.cs, Cart.cs, ...); enums go out as names.
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace MivaLin.Server.Model
{
	public class PaymentOption { public string paymentOptionsType; }

	// MobilePaymentConnectivityDetails: the provider URLs are this server's own billing stand-in, on the host the request came to.
	public class Connectivity
	{
		public long id;
		public string site, rang, merchantId, hmacKey;
		public string dddSecureUrl => ServerState.RequestBase.Value + "/standin/billing/3ds";
		public string paymentUrl => ServerState.RequestBase.Value + "/standin/billing/payment";
	}

	public class Store
	{
		public long id;
		public string code, name, address, managerName;
		public Connectivity mpConnectivityDetails;
		public List<PaymentOption> PaymentOptions = new();
		public bool isOrderingInactive;
	}

	public class Cart
	{
		public long id;
		public string barcode;
		public double weight;
		public long storeId;
		public Store store;
	}

	public class Scale { public long id; public double lastWeight, maxWeight, minWeight, error; }

	// A wave (weighing station, SmartBox): the weight last put on it stays until another is put.
	public class Wave
	{
		public long id;
		public string barcode, description;
		public long storeId;
		public bool online = true;
		public Scale scale = new();
		[JsonIgnore] public double? put;
	}

	public class Sample { public long id; public double weight; public string barcode; public long? samplerId; }
	public class Signature { public string vsc; public List<Sample> samples; public double avgWeight, stdDev; }
	public class Identifier { public string id, code; }

	public class Item
	{
		public string id, name, description, barcode, image;
		public double price, weight;
		public bool bag, ageRestriction;
		public List<Identifier> additionalIdentifiers = new();
		public List<object> signatureDataExtenders = new(), promotions = new();
		[JsonIgnore] public List<Sample> samples = new();
		// The weight signature: the catalogue weight until samples are taken, then their mean and spread.
		[JsonIgnore] public double Avg => samples.Count == 0 ? weight : samples.Average(s => s.weight);
		public Signature weightSignature => new() { samples = samples, avgWeight = Avg,
			stdDev = samples.Count == 0 ? 0 : Math.Sqrt(samples.Average(s => (s.weight - Avg) * (s.weight - Avg))) };
	}

	public class Line
	{
		public string id, scannedBarcode;
		public Item item;
		public long scanTime;
		public bool clicked, hasDeposit, tagged, ageRestriction, isWeightedItem;
		public int quantity, adminVerificationQuantity, pos;
		public double price, unitPrice, weight;
		public List<object> promotions = new(), rewards = new(), depositItems = new();
	}

	public class PaymentData { public long id, appUserId; public string token, tokenExpiry, card4Digits, subscriberId; }

	public class AppUser
	{
		public long id;
		public string name, address, email, phone, memberId, uuid, customerBarcode;
		public JsonNode profile, lastLocation;
		public PaymentData paymentData;
	}

	// An admin, operator or sampler; goes out as the app's User {id, roles:[{Name}], userName, name}.
	public class Admin
	{
		public long id;
		public string userName, name, password;
		public List<string> roles = new();
		public List<long> stores = new();
	}

	public class Intervention
	{
		public long id, orderId;
		public bool approved, approvalRequired;
		public string approverId, message, arguments;
		public List<Item> items = new();
	}

	public class Weighing { public double weight; }
	public class Guess { public Line scannedItem; public long qty; public double missingProbability; }
	public class Gaussian { public double grossWeight, realWeight, stdDev; }

	public class ValidationDetails
	{
		public double probability;
		public bool isSuccessfull;
		public List<Guess> possibleMissingItems = new();
		public Gaussian gaussianValidatorResult = new();
		public List<Weighing> validationData = new();
	}

	public class Validation
	{
		public List<ValidationDetails> details = new();
		public ValidationDetails lastValidation = new(), currentValidation = new();
	}

	public class ItemError { public string barcode, error, description, imageName; public int errorCode; }

	public class Order
	{
		public long id;
		public bool reversed, pushed;
		public string memberId, calculatedProbability, status = "InProgress";
		public List<Line> items = new();
		public double netWeight, weightGap, totalPrice, totalGrossPrice;
		public int totalItems;
		public List<Cart> carts = new();
		public Validation validation = new();
		public AppUser appUser;
		public List<object> rewards = new();
		public List<Intervention> interventionResults = new();
		public long? checkoutTime;
		public Store store;
		public List<ItemError> itemErrors = new();
		[JsonIgnore] public string paymentAuthNo;
		[JsonIgnore] public JsonNode rating;
		[JsonIgnore] public bool Open => status is "InProgress" or "Validated" or "Pending";
	}
}
