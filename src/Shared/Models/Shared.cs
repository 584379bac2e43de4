/*
 * Shared data models for orders, items, scans, payments and admin order lists, most of them
 * property bags that Newtonsoft.Json fills from server JSON through static toObj helpers.
 * GetOrderActionHandler is the one active piece: Initialize must run before ExecuteAsync, which
 * asks the IAsyncLoader resolved from MvvmCross to fetch an order by id. The loader's callback
 * turns the bytes into a SmartOrder, stores it in the app-wide AppManager.instance.activeOrder and
 * sets the outcome string that ExecuteAsync returns. Several classes have ShouldSerialize methods
 * returning false, which Json.NET uses to leave computed or client-side members out of outgoing
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Net.Wifi;
using Android.Util;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
	/// <summary>
	/// Takes two type parameters, so single-argument List&lt;...&gt; uses in this namespace still
	/// bind to System.Collections.Generic.List&lt;T&gt; through the using directive.
	/// </summary>
	public class List<T1, T2>
	{
		
	}

	/// <summary>
	/// Reconnect has an empty body, so code holding this IWifiManager gets no reconnect attempt.
	/// </summary>
	public class DummyWifiManager : IWifiManager
	{
		public void Reconnect()
		{
				
		}

	}

	public class GetOrderActionHandler : IGetOrderActionHandler, IActionHandlerBase
	{
		/// <summary>
		/// Set by Initialize and read by ExecuteAsync and callback, so Initialize has to come
		/// first.
		/// </summary>
		private BaseViewModel viewModel;
		private long orderId;
		/// <summary>
		/// Stays null until callback runs, so ExecuteAsync returns null if the load never reaches
		/// callback.
		/// </summary>
		private string outcome;

		public void Initialize(BaseViewModel viewModel, long orderId, bool silent)
		{
			this.viewModel = viewModel;
			this.orderId = orderId;
		}

		public async System.Threading.Tasks.Task<string> ExecuteAsync()
		{
			// Resolved from the MvvmCross container on each call rather than kept in a field.
			var asyncLoader = Mvx.Resolve<IAsyncLoader> ();
			// The URL is built from orderId, and callback receives the downloaded bytes; after the
			// await, outcome holds whatever callback set.
			await asyncLoader.GeneralAsyncLoad (viewModel, Configuration.getOrderFullURLLite (orderId), null, callback, false);
			return outcome;
		}

		private  void callback(byte[] byteContent, bool isSilent)
		{
			// The payload is read as UTF-8 text before Json.NET maps it onto SmartOrder.
			string content = Encoding.UTF8.GetString (byteContent);
			SmartOrder order = JsonConvert.DeserializeObject<SmartOrder>(content);

			//set id here if the order came without one
			if (order.id <= 0) {
				order.id = orderId;
			}

			// Replaces the shared active order, which MobilePaymentArgs later reads its store
			// connectivity details from.
			AppManager.instance.activeOrder = order;

			// Runs only after activeOrder is assigned, so a caller that gets GetOrderComplete can
			// rely on the new active order.
			generateOutcome();
		}

		private void generateOutcome()
		{
			outcome = ActionHandlerOutCome.GetOrderComplete;
		}  
	}
}

namespace Shared
{
	/// <summary>
	/// The weight getters below delegate to weightSignature and fall back to zero values when it is
	/// null.
	/// </summary>
	[Serializable]
	public class Item
	{

		/// <summary>
		/// may contain redundent id - for now!
		/// </summary>
		public string id { get; set;}

		public string name { get; set;}

		public string shortName {
			get {
				return name;
			}
		}

		public string description { get; set;}

		public double price { get; set;}

		/// <summary>
		/// avgWeight, stdDev and vsc each return 0 (the text "0" for vsc) when weightSignature is
		/// null, so callers need no null check.
		/// </summary>
		public double avgWeight {
			get {
				if (weightSignature == null) 
					return 0;
				return weightSignature.avgWeight;
			}
		}

		public double stdDev {
			get {
				if (weightSignature == null) 
					return 0;
				return weightSignature.stdDev;
			}
		}

		public string vsc {
			get {
				if (weightSignature == null) 
					return "0";
				return weightSignature.vsc;
			}
		}
			
		public List<WeightSignatureDataExtender> signatureDataExtenders { get; set;}

		public WeightSignatureDataExtender weightSignature { get; set;}
			
		public HashSet<ItemIdentifier> additionalIdentifiers { get; set;}

		/// <summary>
		/// Rounds to two places and appends a space, e.g. 3.456 gives "3.46 "; the number is
		/// formatted by the current culture.
		/// </summary>
		public string localePrice {
			get {
				return Math.Round (price, 2) + " ";
			}
		}
		public string barcode { get; set;}

		//for cigarettes and such
		public string image { get; set;}



		public List<Promotion> promotions { get; set; }

		/// <summary>
		/// Json.NET calls this before writing promotions; false leaves them out of output, while
		/// reading JSON still fills them.
		/// </summary>
		public bool ShouldSerializepromotions()
		{
			return false;
		}

		/// <summary>
		/// Each read resolves IImageURLResolver from the container, so the URL depends on whichever
		/// resolver is registered.
		/// </summary>
		public virtual string imageUrl{
			get{
				var imageResolver = Mvx.Resolve<IImageURLResolver> ();
				return imageResolver.GetImageURL (this);
			}
		}

		public static Item toObj(string json)
		{
			return JsonConvert.DeserializeObject<Item> (json);
		}

		public override string ToString()
		{
			return name;
		}

		//Deprecate
		public List<Sample> samples
		{
			get
			{
				return weightSignature == null ? null : weightSignature.samples;
			}
			// The value is stored on weightSignature, so it must be non-null before this setter is
			// used.
			set
			{
				weightSignature.samples = value;
			}
		}
		/// <summary>
		/// Keeps samples out of serialized output, as with promotions.
		/// </summary>
		public bool ShouldSerializesamples()
		{
			return false;
		}

		/// <summary>
		/// The setter is internal, so only code in the same assembly can assign it.
		/// </summary>
		public object lastWeight { get; internal set;}
	}
}

namespace Shared
{

	/// <summary>
	/// Held in Item.additionalIdentifiers; with no Equals or GetHashCode override, that HashSet
	/// compares instances by reference.
	/// </summary>
	[Serializable]
	public class ItemIdentifier
	{

		/// <summary>
		/// may contain redundent id - for now!
		/// </summary>
		public string id { get; set;}

		public string code { get; set;}

	}
}

namespace Shared
{
    /// <summary>
    /// Common base that lets title, status and failed-status rows sit in one list of
    /// AdminOrderBaseModel.
    /// </summary>
    public abstract class AdminOrderBaseModel
    {
        protected AdminOrderBaseModel()
        { }
    }

    /// <summary>
    /// header with total amount and total weight
    /// </summary >
    public class AdminOrderTitleModel : AdminOrderBaseModel 
	{
        public int totalItemNumber;
        public double totalItemPrice;

        public AdminOrderTitleModel(int totalItemNumber, double totalItemPrice)
        {
            this.totalItemNumber = totalItemNumber;
            this.totalItemPrice = totalItemPrice;
        }
    }

    /// <summary>
    /// data/separator by status
    /// </summary >
    public class AdminOrderStatusModel : AdminOrderBaseModel 
	{
		public OrderFilterStatus status;

		public AdminOrderStatusModel(OrderFilterStatus status)
        {
            this.status = status;
        }
	}

	/// <summary>
	/// extra data for failed orders
	/// </summary >
	public class AdminOrderStatusFailedModel : AdminOrderStatusModel
	{
		public int failedAttemptNum;
		public double overUnder;

		/// <summary>
		/// status defaults to FailedValidation, so passing only the attempt count and overUnder
		/// builds a failed-validation row.
		/// </summary>
		public AdminOrderStatusFailedModel(int failedAttemptNum, double overUnder, 
			OrderFilterStatus status= OrderFilterStatus.FailedValidation) : 
			base(status)
        {
			this.failedAttemptNum = failedAttemptNum;
			this.overUnder = overUnder;
        }
	}

}

namespace Shared
{

	public class PaymentData
	{

		/// <summary>
		/// Not set by the constructor; it stays 0 unless assigned or filled from JSON.
		/// </summary>
		public long id { get; set; }

		public string token { get; set;}

		public string tokenExpiry { get; set;}
	
		public string card4Digits { get; set;}

		public long appUserId { get; set;}

		public string subscriberId { get; set;}

		public PaymentData(string token, string tokenExpiry, string card4Digits, long appUserId, string subscriberId)
		{
			this.token = token;
			this.tokenExpiry = tokenExpiry;
			this.card4Digits = card4Digits;
			this.appUserId = appUserId;
			this.subscriberId = subscriberId;
		}

		public static PaymentData toObj(string json)
		{
			// Json.NET builds the object through the only constructor, matching JSON names to its
			// parameters.
			return JsonConvert.DeserializeObject<PaymentData>(json);
		}
	}
}

namespace Shared
{

	[Serializable]
	public class ScannedItem
	{
		/// <summary>
		/// Unique id by system id
		/// </summary>
		public string id { get; set;}

		public Item item { get; set;}

		public long scanTime { get; set;}

		private double _price;

		public bool clicked { get; set;}

		/// <value>The quantity.</value>
		public int quantity { get; set;}

		/// <summary>
		/// Stores the raw value but rounds on every read, e.g. setting 4.567 reads back 4.57.
		/// </summary>
		public double price {
			get {
				return Math.Round (_price, 2);
			}

			set {
				_price = value;
			}
		}

		public double unitPrice{ get; set;}

		public int adminVerificationQuantity { get; set; }

		/// <value>The weight.</value>
		public double weight{ get; set;}

		public int pos { get; set;}

		public List<Promotion> promotions { get; set; }

		public bool ShouldSerializepromotions()
		{
			return false;
		}

		public List<PriceReductionReward> rewards { get; set; }
		public bool ShouldSerializerewards()
		{
			return false;
		}

		public List<Deposit> depositItems { get; set; }

		public bool ShouldSerializedepositItems()
		{
			return false;
		}

		public bool hasDeposit { get; set; }

		public bool tagged { get; set; }

		public bool ageRestriction { get; set; }

		/// <summary>
		/// save the scanned barcode for bug analysis purposes.
		/// </summary>
		public string scannedBarcode { get; set; }

		public ScannedItem ()
		{
		}
			
		public static ScannedItem toObj(string json)
		{
			return JsonConvert.DeserializeObject<ScannedItem>(json);
		}

		/// <summary>
		/// Needs item to be non-null.
		/// </summary>
		public override string ToString()
		{
			return item.name;
		}

		public string weightToDisplay { get {
				// Swaps the dot from weight.ToString for the localized decimalSeparator string,
				// e.g. 1.25 becomes 1,25 when that string is a comma; if the culture already
				// prints a comma, Replace finds nothing to change.
				return weight.ToString ().Replace (".", LanguageUtils.LocalizedString (@"decimalSeparator")); } }

		public bool ShouldSerializeweightToDisplay()
		{
			return false;
		}

		public double totalPrice{
			get{ 
				// Uses item.price, not unitPrice or the stored price.
				var price = item.price * quantity;
				// Weight replaces quantity when the item is weighted or has a positive weight,
				// e.g. price 4, quantity 2 and weight 0.5 give 2, not 8.
				if (isWeightedItem||weight>0)
					price = item.price * weight;
				return Math.Round (price, 2);
			}
		}

		public bool ShouldSerializetotalPrice()
		{
			return false;
		}


		public bool isWeightedItem { get; set; }

		//copy constructor
		public ScannedItem(ScannedItem scannedItem)
		{
			// Copies ten members; scanTime, clicked, pos, adminVerificationQuantity, depositItems,
			// hasDeposit, tagged and ageRestriction keep their defaults, and item, promotions and
			// rewards are shared with the source by reference.
			id = scannedItem.id;
			item = scannedItem.item;
			quantity = scannedItem.quantity;
			// Goes through the rounding getter, so the copy stores the already rounded price.
			price = scannedItem.price;
			unitPrice = scannedItem.unitPrice;
			promotions = scannedItem.promotions;
			rewards = scannedItem.rewards;
			weight = scannedItem.weight;
			isWeightedItem = scannedItem.isWeightedItem;

			scannedBarcode = scannedItem.scannedBarcode;
		}
	}
}

namespace Shared
{
	public class SmartOrderRateDto
	{
		/// <summary>
		/// These attributes map the lowercase JSON keys text and rank onto the PascalCase
		/// properties.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "text")]
		public string Text { get; set; }

		[JsonPropertyAttribute(PropertyName = "rank")]
		public Double Rank { get; set; }

	}
}

namespace Shared
{
	public class TransactionSearchResult
	{
		private string _reason;

		public long id { get; set; }

		public long totalItems { get; set; }

		public double totalPrice { get; set; }

		public double weightGap { get; set; }
		public string validationReason
		{
			get
			{
				// Null and empty both give the literal "Unknown".
				if (String.IsNullOrEmpty(_reason))
					return @"Unknown";
				// The stored text is used as a localization key, so reading this property and
				// writing it back stores the localized text in place of the key.
				return getFormattedReason(_reason);
			}
			set { _reason = value; }
		}

		private string getFormattedReason(string reason)
		{
			return LanguageUtils.LocalizedString(reason);
		}

		//default constructor
		public TransactionSearchResult()
		{
		}
	}
}
