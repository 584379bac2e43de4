/*
 * Base exception for the app's user-facing errors, carrying a numeric code, a level, and message
 * and description strings. Subclasses set code and level in their constructors. SmartConfig turns
 * the code into the localized Title_<code> and Description_<code> strings and copies the level
 * into its Type.
 */
using System;

namespace Shared
{
	public class SmartException : Exception
	{
		/// <summary>
		/// The codes are grouped by hundreds (1xx, 2xx, 3xx, 4xx, 7xx, 9xx); OrderSmartException
		/// adds further codes, including 10002 and 10003.
		/// </summary>
		public static readonly int ItemNotFoundExceptionCode = 101;
		public static readonly int CartNotFoundExceptionCode = 102;
		public static readonly int QuantityLimitExceptionCode = 105;
		public static readonly int ItemAlreadyScannedExceptionCode = 107;
		public static readonly int ScanItemsOfflineExceptionCode = 108;
		public static readonly int SampleNotFoundExcpetionCode = 109;
		public static readonly int ItemErrorDtoErrorTitleExceptionCode = 110;
		public static readonly int MetroInvoiceNotFoundExceptionCode = 111;
		public static readonly int OrderNotYetValidated = 202;
		public static readonly int OrderPushedExcpetionCode = 203;
		public static readonly int OrderWithoutCartExceptionCode = 204;
		public static readonly int PostOrderToStoreExceptionCode = 205;
		public static readonly int AdviceNoteAlreadySentExceptionCode = 206;
		public static readonly int UnapprovedInterventionExcpetionCode = 301;
		public static readonly int AdminServiceInactiveExceptionCode = 304;
		public static readonly int AdminEnterPasswordExceptionCode = 305;
		public static readonly int AdminWrongPasswordExceptionCode = 307;
		public static readonly int AdminGoBackExceptionCode = 308;
		public static readonly int AdminItemNotFoundExceptionCode = 309;
		public static readonly int AllItemsReScannedSuccessExceptionCode = 310;
		public static readonly int IncompatibleClientVersionExceptionCode = 401;
		public static readonly int NewOrderExceptionCode = 402;
		public static readonly int OrderPushedSuccessExceptionCode = 403;
		public static readonly int HistoryInvoiceOfflineExceptionCode = 701;
		public static readonly int NetworkExceptionCode = 901;
		public static readonly int TimeOutExceptionCode = 902;
		public static readonly int NetworkTryAgainExceptionCode = 903;

		/// <summary>
		/// If a subclass sets nothing, code stays 0 and level stays Error, the enum's first member.
		/// </summary>
		public int code { get; set; }
		public ExceptionLevel level { get; set; }
		/// <summary>
		/// A separate property from Exception.Message; the two are not linked here.
		/// </summary>
		public string message { get; set; }
		public string description { get; set; }
	}
}
