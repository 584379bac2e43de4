// Resource ids the code uses that no aapt-generated fragment holds: the drawables, the dimension and the style.
namespace com.mivalin.android.garvevik
{
	public partial class Resource
	{
		public partial class Drawable
		{
			/// <summary>
			/// The @ prefix lets the C# keywords checked and unchecked serve as names for these two
			/// drawables.
			/// </summary>
			public const int @checked = 2131689472;
			public const int @unchecked = 2131689473;
			/// <summary>
			/// Within this class the ids run in one unbroken sequence. A new drawable takes the
			/// next free number and must never reuse one, because two names sharing an id would
			/// load the same resource.
			/// </summary>
			public const int Add_Product = 2131689474;
			public const int Alert_icon = 2131689475;
			public const int CustomUserDialogErrorButtonBackground = 2131689476;
			public const int CustomUserDialogErrorButtonBackgroundKitKat = 2131689477;
			public const int CustomUserDialogInfoButtonBackground = 2131689478;
			public const int CustomUserDialogInfoButtonBackgroundKitKat = 2131689479;
			public const int CustomUserDialogWarningButtonBackground = 2131689480;
			public const int CustomUserDialogWarningButtonBackgroundKitKat = 2131689481;
			/// <summary>
			/// These classes are partial and join generated parts. A name declared here must not
			/// also appear in a generated part of the same class, or the build fails with a
			/// duplicate member.
			/// </summary>
			public const int OfflineMode = 2131689482;
			public const int SwapDeviceIcon = 2131689483;
			public const int TrashCanSmall = 2131689484;
			public const int adminOrderActiveIndication = 2131689485;
			public const int adminOrderFailedVlidationIndication = 2131689486;
			public const int adminOrderFinishedIndication = 2131689487;
			public const int adminOrderPaidIndication = 2131689488;
			public const int adminOrderPendingAprrovalIndication = 2131689489;
			public const int adminOrderValidatedIndication = 2131689490;
			public const int admin_order_active_background = 2131689491;
			public const int admin_order_cancelled_background = 2131689492;
			public const int admin_order_cell_cancelled_icon = 2131689493;
			public const int admin_order_cell_failed_validation_icon = 2131689494;
			public const int admin_order_cell_in_progress_icon = 2131689495;
			public const int admin_order_cell_paid_icon = 2131689496;
			public const int admin_order_cell_pending_approval_icon = 2131689497;
			public const int admin_order_cell_pending_payment_icon = 2131689498;
			public const int admin_order_cell_validated_icon = 2131689499;
			public const int admin_order_failed_background = 2131689500;
			public const int admin_order_paid_background = 2131689501;
			public const int admin_order_pending_background = 2131689502;
			public const int badge_circle_blue = 2131689503;
			public const int barcode_scan_black = 2131689504;
			public const int button_multicart_cancel_background_RTL = 2131689505;
			public const int card_select_button = 2131689506;
			public const int card_selected_button = 2131689507;
			public const int dialog_error = 2131689508;
			public const int image_missing2 = 2131689509;
			public const int info = 2131689510;
			public const int intervention = 2131689511;
			public const int interventionApproved = 2131689512;
			public const int manual_barcode_background = 2131689513;
			public const int menuDetailsBg = 2131689514;
			public const int menuInterventionDetailsBg = 2131689515;
			public const int notApproved = 2131689516;
			public const int push = 2131689517;
			public const int warning = 2131689518;
			/// <summary>
			/// The payment-option icons close the sequence, so the next drawable gets the number
			/// after 2131689523.
			/// </summary>
			public const int paymentOptionAlipay = 2131689519;
			public const int paymentOptionCashier = 2131689520;
			public const int paymentOptionCreditCard = 2131689521;
			public const int paymentOptionICBC = 2131689522;
			/// <summary>
			/// These are const, so each value is copied into every assembly that uses it at compile
			/// time. Changing an id means rebuilding those assemblies too.
			/// </summary>
			public const int paymentOptionWeChat = 2131689523;
		}

		public partial class Dimension
		{
			/// <summary>
			/// Dimension and Style ids use their own separate numbers, apart from the drawables,
			/// and follow the same no-reuse rule.
			/// </summary>
			public const int navbarTotaltemsInCartText = 2131755008;
		}

		public partial class Style
		{
			public const int StatusBarThemed = 2131820544;
		}
	}
}
