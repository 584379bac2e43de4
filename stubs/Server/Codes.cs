// Stands in for the MivaLin backend: the error codes it answers with, copied from the app's
// src/Shared/SmartExceptions/SmartException.cs and OrderSmartException.cs (and, for the last three,
// History/HistorySmartException.cs, GeneralSmartException.cs, METRO/METROSmartException.cs).
namespace MivaLin.Server
{
	public static class Codes
	{
		public const int ItemNotFound = 101;
		public const int CartNotFound = 102;
		public const int OrderNotYetValidated = 202;
		public const int OrderPushed = 203;
		public const int OrderWithoutCart = 204;
		public const int PostOrderToStore = 205;
		public const int AdviceNoteAlreadySent = 206;
		public const int OrderLive = 207;
		public const int OrderRecovery = 208;
		public const int UnapprovedIntervention = 301;
		public const int AdminServiceInactive = 304;
		public const int IncompatibleClientVersion = 401;
		public const int OrderResponseError = 10002;
		public const int HistoryInvoiceNotFound = 60002;
		public const int General = 80001;
		public const int CouponIsScanned = 90001;
	}

	// An answer in the app's error envelope: {"header":{"status":"Error","code":..,"level":..,"message":..,"description":..}}.
	public class Fail : Exception
	{
		public readonly int Code;
		public Fail(int code, string message) : base(message) { Code = code; }
	}
}
