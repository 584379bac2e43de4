// Stands in for the PayMe payment SDK (Com.Paymeservice.Android, billing): every sale fails, unpaid, unless a test's own call sets PayMe.ApproveSales.
using System;
using System.Collections.Generic;
using Android.StandIn;
using Com.Paymeservice.Android.Error;
using Com.Paymeservice.Android.Model;

namespace Com.Paymeservice.Android
{
	public class PayMe : Java.Lang.Object
	{
		/// <summary>Not a PayMe API: off, so every sale fails; only a test's own call turns it on.</summary>
		public static bool ApproveSales;

		static readonly HashSet<string> openSales = new HashSet<string>();

		public interface ITransactionListener : Java.Lang.IJavaObject
		{
			void OnSuccess(Java.Lang.Object p0);
			void OnFailed(Java.Lang.Exception p0, PayMeError p1);
		}

		/// <summary>
		/// Nothing in the request is read or sent, unlike the PayMe SDK, which submits the sale to
		/// its service; a sale id is made up from a fresh GUID.
		/// </summary>
		public static void GenerateSale(GenerateSaleRequest request, ITransactionListener listener)
		{
			if (!ApproveSales)
			{
				Fail(listener, "The sale was declined");
				return;
			}
			var saleId = "SALE" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
			lock (openSales)
				openSales.Add(saleId);
			Host.Post(() => listener.OnSuccess(new GenerateSaleResponse { PaymeSaleId = saleId }));
		}

		/// <summary>
		/// Only an unpaid id from GenerateSale in this process succeeds, once; the card fields are
		/// never checked.
		/// </summary>
		public static void PaySale(PaySaleRequest request, ITransactionListener listener)
		{
			bool open;
			lock (openSales)
				open = openSales.Remove(request.PaymeSaleId ?? "");
			if (!ApproveSales || !open)
			{
				Fail(listener, ApproveSales ? "Unknown sale " + request.PaymeSaleId : "The payment was declined");
				return;
			}
			Host.Post(() => listener.OnSuccess(new PaySaleResponse()));
		}

		static void Fail(ITransactionListener listener, string details)
		{
			Host.Post(() => listener.OnFailed(new Java.Lang.Exception(details), new PayMeError { StatusErrorDetails = details }));
		}
	}
}

namespace Com.Paymeservice.Android.Error
{
	public class PayMeError : Java.Lang.Object
	{
		public string StatusErrorDetails { get; internal set; }
	}
}

namespace Com.Paymeservice.Android.Model
{
	public class GenerateSaleRequest : Java.Lang.Object
	{
		public Java.Lang.Object SalePrice { get; set; }
		public string SaleCurrency { get; set; }
		public Java.Lang.Object SaleInstallments { get; set; }
		public string SaleProductName { get; set; }
		public Java.Lang.Object CaptureBuyer { get; set; }
		public string SaleTransactionId { get; set; }
	}

	public class GenerateSaleResponse : Java.Lang.Object
	{
		public string PaymeSaleId { get; internal set; }
	}

	public class PaySaleRequest : Java.Lang.Object
	{
		public string PaymeSaleId { get; set; }
		public string CreditCardNumber { get; set; }
		public string CreditCardCVV { get; set; }
		public string CreditCardExp { get; set; }
		public string BuyerSocialID { get; set; }
	}

	public class PaySaleResponse : Java.Lang.Object
	{
	}
}
