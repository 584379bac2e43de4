#pragma warning disable 1591

namespace com.mivalin.android.garvevik
{
	public partial class Resource
	{
		public partial class Layout
		{
			
			/// <summary>
			/// Android packs a resource ID as 0xPPTTEEEE, meaning a package byte, a type byte and
			/// an entry index. 2130968576 is 0x7F040000, so it is package 0x7F, type 0x04 and entry
			/// 0. Each following entry in this run up to zxingscannerfragmentlayout shares the
			/// 0x7F04 prefix and adds one per line; abc_action_bar_up_container is 2130968577,
			/// entry 1. Because these are const, a referencing assembly bakes the number in at
			/// build time, so a changed value reaches other assemblies only after they are rebuilt.
			/// </summary>
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_menu_item_layout = 2130968578;
			
			public const int abc_action_menu_layout = 2130968579;
			
			public const int abc_action_mode_bar = 2130968580;
			
			public const int abc_action_mode_close_item_material = 2130968581;
			
			public const int abc_activity_chooser_view = 2130968582;
			
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			public const int abc_alert_dialog_material = 2130968585;
			
			public const int abc_alert_dialog_title_material = 2130968586;
			
			public const int abc_cascading_menu_item_layout = 2130968587;
			
			public const int abc_dialog_title_material = 2130968588;
			
			public const int abc_expanded_menu_layout = 2130968589;
			
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			public const int abc_list_menu_item_icon = 2130968591;
			
			public const int abc_list_menu_item_layout = 2130968592;
			
			public const int abc_list_menu_item_radio = 2130968593;
			
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			public const int abc_popup_menu_item_layout = 2130968595;
			
			public const int abc_screen_content_include = 2130968596;
			
			public const int abc_screen_simple = 2130968597;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			public const int abc_screen_toolbar = 2130968599;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			public const int abc_search_view = 2130968601;
			
			public const int abc_select_dialog_material = 2130968602;
			
			public const int abc_tooltip = 2130968603;
			
			/// <summary>
			/// The numbering runs straight on from abc_tooltip at 2130968603 to 2130968604 here.
			/// IDs follow position in the run, not meaning, so the value alone says nothing about
			/// which group a layout belongs to.
			/// </summary>
			public const int admin_order_cell = 2130968604;
			
			public const int admin_order_filter_cell = 2130968605;
			
			public const int admin_order_title_cell = 2130968606;
			
			public const int admin_scan_cart_root_view = 2130968607;
			
			public const int admin_scan_cart_view = 2130968608;
			
			public const int admin_search_header = 2130968609;
			
			public const int admin_store_selection = 2130968610;
			
			public const int admin_store_selection_root = 2130968611;
			
			public const int admin_store_selection_row = 2130968612;
			
			/// <summary>
			/// Names are case-sensitive and used exactly as written. adminOrderCell (2130968614)
			/// and admin_order_cell (2130968604) are two unrelated layouts with separate IDs.
			/// </summary>
			public const int adminDotsMenuCell = 2130968613;
			
			public const int adminOrderCell = 2130968614;
			
			public const int adminOrderDetailsRow = 2130968615;
			
			public const int adminOrderDetailsView = 2130968616;
			
			public const int adminOrderList = 2130968617;
			
			public const int adminOrderList_root = 2130968618;
			
			public const int adminOrderPageView = 2130968619;
			
			public const int adminOrderStatusView = 2130968620;
			
			public const int basketCalculationErrorRow = 2130968621;
			
			public const int BasketCalculationProgressBar = 2130968622;
			
			public const int custom_alertdialog_barcode = 2130968623;
			
			/// <summary>
			/// custom_alertdialog_barcode and this _kitkat entry are independent layouts one ID
			/// apart. Nothing in this class ties them together, so any choice between them happens
			/// where the IDs are used.
			/// </summary>
			public const int custom_alertdialog_barcode_kitkat = 2130968624;
			
			public const int custom_spinner_view = 2130968625;
			
			public const int customAlertDialog = 2130968626;
			
			public const int CustomAlertDialogKitKat = 2130968627;
			
			public const int customAlertDialogNew = 2130968628;
			
			public const int customAlertDialogPasswordKitKat = 2130968629;
			
			public const int customConfirmDialog = 2130968630;
			
			public const int customUserDialogOkCancel = 2130968631;
			
			public const int customUserDialogOkCancelKitKat = 2130968632;
			
			public const int customUserDialogPassword = 2130968633;
			
			public const int design_bottom_navigation_item = 2130968634;
			
			public const int design_bottom_sheet_dialog = 2130968635;
			
			public const int design_layout_snackbar = 2130968636;
			
			public const int design_layout_snackbar_include = 2130968637;
			
			public const int design_layout_tab_icon = 2130968638;
			
			public const int design_layout_tab_text = 2130968639;
			
			public const int design_menu_item_action_area = 2130968640;
			
			public const int design_navigation_item = 2130968641;
			
			public const int design_navigation_item_header = 2130968642;
			
			public const int design_navigation_item_separator = 2130968643;
			
			public const int design_navigation_item_subheader = 2130968644;
			
			public const int design_navigation_menu = 2130968645;
			
			public const int design_navigation_menu_item = 2130968646;
			
			public const int design_text_input_password_icon = 2130968647;
			
			public const int embedded_scan_with_list = 2130968648;
			
			public const int embedded_scan_with_list_admin_view = 2130968649;
			
			public const int errorItemList = 2130968650;
			
			public const int errorStatusLandingRootView = 2130968651;
			
			public const int errorStatusLandingView = 2130968652;
			
			public const int eula = 2130968653;
			
			public const int eula_read_only = 2130968654;
			
			/// <summary>
			/// Pairs such as ewps_root_view and ewps_view are separate layouts at adjacent IDs,
			/// 2130968655 and 2130968656. Whether one includes the other is not recorded in these
			/// constants; each ID inflates only its own file.
			/// </summary>
			public const int ewps_root_view = 2130968655;
			
			public const int ewps_view = 2130968656;
			
			public const int ewpsAndGuess_root_view = 2130968657;
			
			public const int ewpsAndGuess_view = 2130968658;
			
			public const int gotocheckout_root_view = 2130968659;
			
			public const int gotocheckout_view = 2130968660;
			
			public const int guessedItemsList_view = 2130968661;
			
			public const int historical_transaction_details = 2130968662;
			
			public const int historical_transactions_root = 2130968663;
			
			public const int historical_transactions_view = 2130968664;
			
			public const int intervention = 2130968665;
			
			public const int intervention_item = 2130968666;
			
			public const int invoice_bottom = 2130968667;
			
			public const int invoice_root = 2130968668;
			
			public const int invoice_view = 2130968669;
			
			public const int items_list_view_admin = 2130968670;
			
			public const int items_list_view_footer = 2130968671;
			
			/// <summary>
			/// The regular and weight item rows each come in plain, _sml and _with_tags forms, six
			/// layouts from 2130968672 to 2130968677. Inflating one of them never loads another.
			/// </summary>
			public const int items_list_view_regular_item = 2130968672;
			
			public const int items_list_view_regular_item_sml = 2130968673;
			
			public const int items_list_view_regular_item_with_tags = 2130968674;
			
			public const int items_list_view_weight_item = 2130968675;
			
			public const int items_list_view_weight_item_sml = 2130968676;
			
			public const int items_list_view_weight_item_with_tags = 2130968677;
			
			public const int language_spinner_row = 2130968678;
			
			public const int languageSpinnerLayout = 2130968679;
			
			public const int loading = 2130968680;
			
			public const int loadingimage = 2130968681;
			
			public const int loadingprogress = 2130968682;
			
			public const int main_activity = 2130968683;
			
			public const int main_activity_admin_view = 2130968684;
			
			public const int main_nav = 2130968685;
			
			public const int manual_barcode_popup_view = 2130968686;
			
			public const int ManualBarcodeButton = 2130968687;
			
			public const int market_view = 2130968688;
			
			public const int menuAdminHeaderCell = 2130968689;
			
			public const int menuCell = 2130968690;
			
			public const int menuDetailsCell = 2130968691;
			
			public const int menuItemsCell = 2130968692;
			
			public const int menuLanguageCell = 2130968693;
			
			public const int menuSeparator = 2130968694;
			
			public const int menuTransactionCell = 2130968695;
			
			public const int mp_3d_secure_view = 2130968696;
			
			public const int mtrl_layout_snackbar = 2130968697;
			
			public const int mtrl_layout_snackbar_include = 2130968698;
			
			public const int multipleCartsCollectionViewRow = 2130968699;
			
			public const int notification_action = 2130968700;
			
			public const int notification_action_tombstone = 2130968701;
			
			public const int notification_media_action = 2130968702;
			
			public const int notification_media_cancel_action = 2130968703;
			
			public const int notification_template_big_media = 2130968704;
			
			public const int notification_template_big_media_custom = 2130968705;
			
			public const int notification_template_big_media_narrow = 2130968706;
			
			public const int notification_template_big_media_narrow_custom = 2130968707;
			
			public const int notification_template_custom_big = 2130968708;
			
			public const int notification_template_icon_group = 2130968709;
			
			public const int notification_template_lines_media = 2130968710;
			
			public const int notification_template_media = 2130968711;
			
			public const int notification_template_media_custom = 2130968712;
			
			public const int notification_template_part_chronometer = 2130968713;
			
			public const int notification_template_part_time = 2130968714;
			
			public const int offline_list_error_row = 2130968715;
			
			public const int okStatusLandingView = 2130968716;
			
			public const int operator_boxes_list = 2130968717;
			
			public const int operator_boxes_list_root = 2130968718;
			
			public const int operator_intervention_item = 2130968719;
			
			public const int operator_interventions_list = 2130968720;
			
			public const int operator_interventions_list_root = 2130968721;
			
			public const int operator_menu = 2130968722;
			
			public const int operator_menu_root = 2130968723;
			
			public const int operator_smartbox_item = 2130968724;
			
			public const int operator_store_selection = 2130968725;
			
			public const int operator_store_selection_root = 2130968726;
			
			public const int operator_view_box = 2130968727;
			
			public const int operator_view_box_root = 2130968728;
			
			public const int payment_options_layout = 2130968729;
			
			public const int payment_options_root_layout = 2130968730;
			
			public const int payment_options_row = 2130968731;
			
			public const int posPayment_root_view = 2130968732;
			
			public const int pospayment_view = 2130968733;
			
			public const int rate_view = 2130968734;
			
			public const int removeCartRootView = 2130968735;
			
			public const int removeCartView = 2130968736;
			
			public const int samplingSignInLayout = 2130968737;
			
			public const int samplingSignInRootLayout = 2130968738;
			
			public const int saved_layout = 2130968739;
			
			public const int saved_user_payment = 2130968740;
			
			public const int saved_user_root_payment = 2130968741;
			
			public const int scan_cart_root_view = 2130968742;
			
			public const int scanCart_view = 2130968743;
			
			public const int scanItemsHeader = 2130968744;
			
			public const int scanMultipleCartRootView = 2130968745;
			
			public const int scanMultipleCartView = 2130968746;
			
			public const int select_dialog_item_material = 2130968747;
			
			public const int select_dialog_multichoice_material = 2130968748;
			
			public const int select_dialog_singlechoice_material = 2130968749;
			
			public const int settings = 2130968750;
			
			public const int spinner_closed_text_view = 2130968751;
			
			public const int spinner_text_view = 2130968752;
			
			public const int SplashScreen = 2130968753;
			
			public const int store_spinner = 2130968754;
			
			public const int support_simple_spinner_dropdown_item = 2130968755;
			
			public const int topNavBar = 2130968756;
			
			public const int user_details_root_view = 2130968757;
			
			public const int user_details_view = 2130968758;
			
			public const int verifyCart_root_view = 2130968759;
			
			public const int verifycart_view = 2130968760;
			
			public const int verifyMultipleCartsRootView = 2130968761;
			
			public const int verifyMultipleCartsView = 2130968762;
			
			public const int zxingscanneractivitylayout = 2130968763;
			
			/// <summary>
			/// This is the last entry of the run. 2130968764 is 0x7F0400BC, entry 188, so the run
			/// holds 189 layouts from entry 0 to 188 with no gaps.
			/// </summary>
			public const int zxingscannerfragmentlayout = 2130968764;
			
			/// <summary>
			/// Runs once, when the runtime first initializes the type. Reading a const does not
			/// count, because the value is compiled into the reader, so code that only uses these
			/// IDs may never trigger it.
			/// </summary>
			static Layout()
			{
				// Asks the Android runtime library to refresh resource ID values for the app.
				// Whatever it updates, it cannot change a const here, since const values are fixed
				// at build time.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The class only holds constants; being private, this constructor stops any instance
			/// from being created with new outside the class.
			/// </summary>
			private Layout()
			{
			}
		}
		
		/// <summary>
		/// Unlike Layout and String, this class is not partial, so no other block can add to it. It
		/// holds a single entry.
		/// </summary>
		public class Mipmap
		{
			
			/// <summary>
			/// 2130903040 is 0x7F030000, which is package 0x7F, type 0x03 and entry 0. The type
			/// byte differs from layouts (0x04), so the same entry index in two kinds never
			/// produces the same ID.
			/// </summary>
			public const int icon = 2130903040;
			
			/// <summary>
			/// This follows the same pattern as Layout's static constructor. Each of the four
			/// classes runs its own copy, so the refresh call can happen once per class that gets
			/// initialized.
			/// </summary>
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		/// <summary>
		/// Raw resources are packaged as they are and read as a stream. This class only names them
		/// by ID and, like Mipmap, cannot be extended elsewhere.
		/// </summary>
		public class Raw
		{
			
			/// <summary>
			/// 2131230720 is 0x7F080000, type 0x08 and entry 0. The run climbs by one per line to
			/// tracking_beep at 2131230740, entry 20, giving 21 raw files in all.
			/// </summary>
			public const int beep = 2131230720;
			
			/// <summary>
			/// Normal and _pressed images are separate entries one apart, here 2131230721 and
			/// 2131230722. Any switching between pressed and normal is done by whatever loads them.
			/// </summary>
			public const int camera_swap_icon = 2131230721;
			
			public const int camera_swap_icon_pressed = 2131230722;
			
			public const int error = 2131230723;
			
			public const int flashlight_turn_off_icon = 2131230724;
			
			public const int flashlight_turn_off_icon_pressed = 2131230725;
			
			public const int flashlight_turn_on_icon = 2131230726;
			
			public const int flashlight_turn_on_icon_pressed = 2131230727;
			
			public const int gtm_analytics = 2131230728;
			
			public const int ic_btn_search = 2131230729;
			
			public const int ocr_turn_off_icon = 2131230730;
			
			public const int ocr_turn_on_icon = 2131230731;
			
			public const int scan_line_blue = 2131230732;
			
			public const int scan_line_white = 2131230733;
			
			public const int scandit_logo = 2131230734;
			
			/// <summary>
			/// The 2x and 3x sizes have their own names and so are separate raw entries, not
			/// density-qualified copies of one entry. Picking a size means picking a different ID.
			/// </summary>
			public const int scandit_logo2x = 2131230735;
			
			public const int scandit_logo3x = 2131230736;
			
			public const int scandit_tracking_logo = 2131230737;
			
			public const int scandit_tracking_logo2x = 2131230738;
			
			public const int scandit_tracking_logo3x = 2131230739;
			
			public const int tracking_beep = 2131230740;
			
			/// <summary>
			/// This is the same one-time refresh hook as in Layout, run when Raw is first
			/// initialized.
			/// </summary>
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public partial class String
		{
			
			/// <summary>
			/// Only IDs live here; the text sits in the string resources and is fetched by ID at
			/// run time for the current configuration. Unlike layouts, string IDs do not follow
			/// declaration order. 2131296316 is 0x7F09003C, entry 60, while Hello further down is
			/// entry 59.
			/// </summary>
			public const int ApplicationName = 2131296316;
			
			public const int BagsTitle = 2131296681;
			
			/// <summary>
			/// Each numbered Title_/Description_ pair takes adjacent IDs, with the title first.
			/// Title_10002 is 2131296622 and Description_10002 is 2131296623, one higher.
			/// </summary>
			public const int Description_10002 = 2131296623;
			
			public const int Description_10003 = 2131296625;
			
			public const int Description_101 = 2131296569;
			
			public const int Description_102 = 2131296571;
			
			public const int Description_105 = 2131296573;
			
			public const int Description_107 = 2131296575;
			
			public const int Description_108 = 2131296577;
			
			public const int Description_109 = 2131296579;
			
			public const int Description_110 = 2131296671;
			
			public const int Description_111 = 2131296581;
			
			public const int Description_203 = 2131296584;
			
			public const int Description_204 = 2131296586;
			
			public const int Description_205 = 2131296588;
			
			public const int Description_206 = 2131296590;
			
			public const int Description_207 = 2131296592;
			
			public const int Description_208 = 2131296594;
			
			public const int Description_209 = 2131296596;
			
			public const int Description_210 = 2131296598;
			
			public const int Description_211 = 2131296600;
			
			public const int Description_30002 = 2131296630;
			
			public const int Description_30003 = 2131296632;
			
			public const int Description_30004 = 2131296634;
			
			public const int Description_30005 = 2131296636;
			
			public const int Description_30006 = 2131296638;
			
			public const int Description_301 = 2131296602;
			
			public const int Description_304 = 2131296604;
			
			public const int Description_305 = 2131296606;
			
			public const int Description_307 = 2131296608;
			
			public const int Description_308 = 2131296610;
			
			public const int Description_309 = 2131296612;
			
			public const int Description_310 = 2131296614;
			
			public const int Description_40002 = 2131296641;
			
			public const int Description_40003 = 2131296643;
			
			public const int Description_40007 = 2131296646;
			
			public const int Description_40008 = 2131296648;
			
			public const int Description_402 = 2131296673;
			
			public const int Description_403 = 2131296616;
			
			/// <summary>
			/// Description_50004 (2131296425) is one above Title_50004 (2131296424), far below the
			/// 2131296568 range where the 101 to 111 pairs start. A message code's number does not
			/// predict where its strings sit.
			/// </summary>
			public const int Description_50004 = 2131296425;
			
			public const int Description_60001 = 2131296651;
			
			public const int Description_60002 = 2131296653;
			
			public const int Description_60003 = 2131296655;
			
			public const int Description_70001 = 2131296657;
			
			public const int Description_701 = 2131296619;
			
			public const int Description_80001 = 2131296659;
			
			public const int Description_90001 = 2131296675;
			
			public const int Description_902 = 2131296678;
			
			public const int Description_91001 = 2131296661;
			
			public const int Description_92005 = 2131296688;
			
			public const int Description_999 = 2131296621;
			
			public const int Hello = 2131296315;
			
			public const int ItemWeightMissing = 2131296501;
			
			public const int ItemWeightMissingValidationOverWeight = 2131296500;
			
			public const int ItemWeightMissingValidationUnderWeight = 2131296499;
			
			public const int NoCartWeight = 2131296495;
			
			public const int Okay = 2131296489;
			
			public const int PaymentOptionsChooseOptionText = 2131296410;
			
			public const int PaymentOptionsTitle = 2131296409;
			
			public const int QA_ServerIp = 2131296340;
			
			public const int ScaleNoWeight = 2131296494;
			
			public const int ScaleOverWeight = 2131296491;
			
			public const int ScaleUnderWeight = 2131296492;
			
			public const int ScaleZeroWeight = 2131296493;
			
			public const int Title_10002 = 2131296622;
			
			public const int Title_10003 = 2131296624;
			
			public const int Title_101 = 2131296568;
			
			public const int Title_102 = 2131296570;
			
			public const int Title_105 = 2131296572;
			
			public const int Title_107 = 2131296574;
			
			public const int Title_108 = 2131296576;
			
			public const int Title_109 = 2131296578;
			
			public const int Title_110 = 2131296670;
			
			public const int Title_111 = 2131296580;
			
			public const int Title_20002 = 2131296626;
			
			public const int Title_20003 = 2131296627;
			
			public const int Title_202 = 2131296582;
			
			public const int Title_203 = 2131296583;
			
			public const int Title_204 = 2131296585;
			
			public const int Title_205 = 2131296587;
			
			public const int Title_206 = 2131296589;
			
			public const int Title_207 = 2131296591;
			
			public const int Title_208 = 2131296593;
			
			public const int Title_209 = 2131296595;
			
			public const int Title_210 = 2131296597;
			
			public const int Title_211 = 2131296599;
			
			public const int Title_30001 = 2131296628;
			
			public const int Title_30002 = 2131296629;
			
			public const int Title_30003 = 2131296631;
			
			public const int Title_30004 = 2131296633;
			
			public const int Title_30005 = 2131296635;
			
			public const int Title_30006 = 2131296637;
			
			public const int Title_301 = 2131296601;
			
			public const int Title_304 = 2131296603;
			
			public const int Title_305 = 2131296605;
			
			public const int Title_307 = 2131296607;
			
			public const int Title_308 = 2131296609;
			
			public const int Title_309 = 2131296611;
			
			public const int Title_310 = 2131296613;
			
			public const int Title_40001 = 2131296639;
			
			public const int Title_40002 = 2131296640;
			
			public const int Title_40003 = 2131296642;
			
			public const int Title_40006 = 2131296644;
			
			public const int Title_40007 = 2131296645;
			
			public const int Title_40008 = 2131296647;
			
			public const int Title_40009 = 2131296649;
			
			public const int Title_401 = 2131296617;
			
			public const int Title_402 = 2131296672;
			
			public const int Title_403 = 2131296615;
			
			public const int Title_50001 = 2131296421;
			
			public const int Title_50002 = 2131296422;
			
			public const int Title_50003 = 2131296423;
			
			public const int Title_50004 = 2131296424;
			
			public const int Title_50005 = 2131296426;
			
			public const int Title_50006 = 2131296427;
			
			public const int Title_60001 = 2131296650;
			
			public const int Title_60002 = 2131296652;
			
			public const int Title_60003 = 2131296654;
			
			public const int Title_70001 = 2131296656;
			
			public const int Title_701 = 2131296618;
			
			public const int Title_80001 = 2131296658;
			
			public const int Title_90001 = 2131296674;
			
			public const int Title_901 = 2131296676;
			
			public const int Title_902 = 2131296677;
			
			public const int Title_903 = 2131296679;
			
			public const int Title_91001 = 2131296660;
			
			public const int Title_92001 = 2131296662;
			
			public const int Title_92005 = 2131296687;
			
			public const int Title_999 = 2131296620;
			
			public const int UAT_IP = 2131296341;
			
			public const int Unknown = 2131296490;
			
			public const int ValidationOverWeight = 2131296496;
			
			public const int ValidationUnderWeight = 2131296497;
			
			/// <summary>
			/// The abc_ strings fall between entries 5 and 44 of type 0x09. For example, 2131296261
			/// is entry 5, and abc_font_family_title_material at 2131296300 is entry 44.
			/// </summary>
			public const int abc_action_bar_home_description = 2131296261;
			
			public const int abc_action_bar_up_description = 2131296262;
			
			public const int abc_action_menu_overflow_description = 2131296263;
			
			public const int abc_action_mode_done = 2131296264;
			
			public const int abc_activity_chooser_view_see_all = 2131296265;
			
			public const int abc_activitychooserview_choose_application = 2131296266;
			
			public const int abc_capital_off = 2131296267;
			
			public const int abc_capital_on = 2131296268;
			
			public const int abc_font_family_body_1_material = 2131296289;
			
			public const int abc_font_family_body_2_material = 2131296290;
			
			public const int abc_font_family_button_material = 2131296291;
			
			public const int abc_font_family_caption_material = 2131296292;
			
			public const int abc_font_family_display_1_material = 2131296293;
			
			public const int abc_font_family_display_2_material = 2131296294;
			
			public const int abc_font_family_display_3_material = 2131296295;
			
			public const int abc_font_family_display_4_material = 2131296296;
			
			public const int abc_font_family_headline_material = 2131296297;
			
			public const int abc_font_family_menu_material = 2131296298;
			
			public const int abc_font_family_subhead_material = 2131296299;
			
			public const int abc_font_family_title_material = 2131296300;
			
			public const int abc_menu_alt_shortcut_label = 2131296269;
			
			public const int abc_menu_ctrl_shortcut_label = 2131296270;
			
			public const int abc_menu_delete_shortcut_label = 2131296271;
			
			public const int abc_menu_enter_shortcut_label = 2131296272;
			
			public const int abc_menu_function_shortcut_label = 2131296273;
			
			public const int abc_menu_meta_shortcut_label = 2131296274;
			
			public const int abc_menu_shift_shortcut_label = 2131296275;
			
			public const int abc_menu_space_shortcut_label = 2131296276;
			
			public const int abc_menu_sym_shortcut_label = 2131296277;
			
			public const int abc_prepend_shortcut_label = 2131296278;
			
			public const int abc_search_hint = 2131296279;
			
			public const int abc_searchview_description_clear = 2131296280;
			
			public const int abc_searchview_description_query = 2131296281;
			
			public const int abc_searchview_description_search = 2131296282;
			
			public const int abc_searchview_description_submit = 2131296283;
			
			public const int abc_searchview_description_voice = 2131296284;
			
			public const int abc_shareactionprovider_share_with = 2131296285;
			
			public const int abc_shareactionprovider_share_with_application = 2131296286;
			
			public const int abc_toolbar_collapse_description = 2131296287;
			
			public const int activeOrdersNumber = 2131296478;
			
			public const int admin = 2131296483;
			
			public const int adminLogin = 2131296465;
			
			public const int adminOrderUnit = 2131296529;
			
			public const int adminStoreSelection = 2131296475;
			
			public const int admin_list_transaction = 2131296498;
			
			public const int ageRestriction = 2131296516;
			
			public const int ageRestrictionTag = 2131296517;
			
			public const int allow_multiple_carts = 2131296344;
			
			public const int apkLink = 2131296348;
			
			public const int app_name = 2131296260;
			
			public const int appbar_scrolling_view_behavior = 2131296301;
			
			public const int approve = 2131296562;
			
			public const int approved = 2131296521;
			
			public const int attention = 2131296522;
			
			public const int auth_google_play_services_client_facebook_display_name = 2131296257;
			
			/// <summary>
			/// 2131296256 is 0x7F090000, entry 0, the lowest string ID in this class. The facebook
			/// entry just above in the list is entry 1, so declaration order and ID order disagree
			/// here too.
			/// </summary>
			public const int auth_google_play_services_client_google_display_name = 2131296256;
			
			public const int awaiting = 2131296520;
			
			public const int back = 2131296556;
			
			public const int backToList = 2131296407;
			
			public const int bagsDone = 2131296682;
			
			public const int barcodeManualPlaceHolder = 2131296372;
			
			public const int baseLanguageLong = 2131296343;
			
			public const int baseLanguageShort = 2131296342;
			
			public const int bottom_sheet_behavior = 2131296302;
			
			/// <summary>
			/// c00004 through c00114 plus c5100 are nine entries from 2131296435 to 2131296443. By
			/// ID, c5100 (2131296440) sits between c00040 and c00105, though it is listed after
			/// c00114.
			/// </summary>
			public const int c00004 = 2131296435;
			
			public const int c00008 = 2131296436;
			
			public const int c00021 = 2131296437;
			
			public const int c00022 = 2131296438;
			
			public const int c00040 = 2131296439;
			
			public const int c00105 = 2131296441;
			
			public const int c00113 = 2131296442;
			
			public const int c00114 = 2131296443;
			
			public const int c5100 = 2131296440;
			
			public const int cancel = 2131296558;
			
			public const int cancelBtn = 2131296566;
			
			public const int changeServer = 2131296473;
			
			public const int character_counter_content_description = 2131296303;
			
			public const int character_counter_pattern = 2131296304;
			
			public const int close = 2131296554;
			
			public const int closeCart = 2131296356;
			
			public const int common_google_play_services_unknown_issue = 2131296258;
			
			public const int confirm = 2131296557;
			
			public const int currency = 2131296560;
			
			public const int cvvHint = 2131296418;
			
			public const int decimalFormat = 2131296325;
			
			public const int decimalGravity = 2131296321;
			
			public const int decimalSeparator = 2131296322;
			
			public const int default_decimal_separator = 2131296317;
			
			public const int default_format = 2131296318;
			
			public const int delete = 2131296365;
			
			public const int deposit = 2131296362;
			
			public const int done = 2131296387;
			
			public const int doneButtonManualTitle = 2131296373;
			
			public const int enterBarcodeManualTitle = 2131296370;
			
			public const int enterMemberCard = 2131296665;
			
			public const int enterName = 2131296684;
			
			public const int enterNameHere = 2131296685;
			
			public const int errorCode = 2131296567;
			
			public const int errorItemListCloseText = 2131296379;
			
			public const int errorOfflineListBarcodeText = 2131296376;
			
			public const int errorOfflineListErrorText = 2131296377;
			
			public const int errorOfflineListSubtitleText = 2131296375;
			
			public const int errorOfflineListTitleText = 2131296374;
			
			/// <summary>
			/// Layout also has a constant named eula, 2130968653. The two live in different nested
			/// classes, so Resource.String.eula and Resource.Layout.eula are distinct and never
			/// collide.
			/// </summary>
			public const int eula = 2131296467;
			
			public const int ewps = 2131296402;
			
			public const int ewpsAndGuessText1 = 2131296405;
			
			public const int ewpsAndGuessText2 = 2131296406;
			
			public const int ewpsText1 = 2131296403;
			
			public const int ewpsText2 = 2131296404;
			
			public const int exit = 2131296561;
			
			public const int expiryHint = 2131296419;
			
			public const int fab_transformation_scrim_behavior = 2131296305;
			
			public const int fab_transformation_sheet_behavior = 2131296306;
			
			public const int feedback = 2131296463;
			
			public const int fifth = 2131296392;
			
			/// <summary>
			/// filterAll through filterCancelled are eight adjacent IDs, 2131296503 to 2131296510.
			/// Their order does not match the transaction status strings: filterPendingApproval
			/// (504) comes before filterPendingPayment (508), but transactionPendingPayment (533)
			/// comes before transactionPendingApproval (534). Mapping one set onto the other by
			/// offset would pair the wrong texts, so match them by name.
			/// </summary>
			public const int filterAll = 2131296503;
			
			public const int filterCancelled = 2131296510;
			
			public const int filterFailedValidation = 2131296505;
			
			public const int filterInProgress = 2131296506;
			
			public const int filterPaid = 2131296509;
			
			public const int filterPendingApproval = 2131296504;
			
			public const int filterPendingPayment = 2131296508;
			
			public const int filterValidated = 2131296507;
			
			public const int filteredOrdersNumber = 2131296511;
			
			public const int finishBtn = 2131296432;
			
			public const int first = 2131296388;
			
			public const int forth = 2131296391;
			
			public const int goToIntervention = 2131296383;
			
			public const int gotopos = 2131296395;
			
			public const int guessedItemAlreadyScanned = 2131296408;
			
			public const int hasBags = 2131296339;
			
			public const int hello = 2131296468;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131296307;
			
			public const int historicalTransactionAmount = 2131296448;
			
			public const int historicalTransactionDate = 2131296447;
			
			public const int historicalTransactionId = 2131296446;
			
			public const int history = 2131296452;
			
			public const int id = 2131296486;
			
			public const int imagesBucketName = 2131296347;
			
			public const int includeDecimalSeparator = 2131296324;
			
			public const int includeGroupingSeparator = 2131296323;
			
			public const int internalError = 2131296444;
			
			public const int interventions = 2131296471;
			
			public const int invoice = 2131296450;
			
			public const int ipAddressHint = 2131296546;
			
			/// <summary>
			/// Every entry in this class is a string resource, including ones like isLtr and
			/// useAnimations. Reading one yields text, so any use as a flag or a number needs
			/// parsing by the reader.
			/// </summary>
			public const int isLtr = 2131296338;
			
			public const int itemLimitRestriction = 2131296519;
			
			public const int language = 2131296458;
			
			public const int languages = 2131296326;
			
			public const int lastCard = 2131296430;
			
			public const int library_name = 2131296259;
			
			public const int limitedSpinnerQuantity = 2131296337;
			
			public const int local = 2131296551;
			
			public const int mPaymentCurrency = 2131296332;
			
			public const int mPaymentLanguage = 2131296331;
			
			public const int manageCarts = 2131296459;
			
			public const int marketUrl = 2131296329;
			
			public const int memberCard = 2131296666;
			
			public const int menu = 2131296481;
			
			public const int message = 2131296563;
			
			public const int metroBoxRestriction = 2131296663;
			
			public const int mobilePayment = 2131296420;
			
			public const int moreThanOneCart = 2131296350;
			
			public const int mtrl_chip_close_icon_content_description = 2131296308;
			
			public const int multiItems = 2131296531;
			
			public const int multipleCartsContinue = 2131296386;
			
			public const int myOrders = 2131296462;
			
			public const int newOrder = 2131296453;
			
			public const int no = 2131296364;
			
			public const int notReliable = 2131296527;
			
			public const int numberHint = 2131296417;
			
			public const int numberOfItems = 2131296460;
			
			public const int numbersOnlyManualSubitle = 2131296371;
			
			public const int offlineInternalError = 2131296378;
			
			public const int offlineModeDetectionText = 2131296369;
			
			public const int okBtn = 2131296380;
			
			public const int okBtnReload = 2131296381;
			
			public const int okBtnUserRecovery = 2131296382;
			
			public const int orderListSearchHint = 2131296502;
			
			public const int orderingInactive = 2131296480;
			
			public const int orders = 2131296469;
			
			public const int password_toggle_content_description = 2131296309;
			
			public const int path_password_eye = 2131296310;
			
			public const int path_password_eye_mask_strike_through = 2131296311;
			
			public const int path_password_eye_mask_visible = 2131296312;
			
			public const int path_password_strike_through = 2131296313;
			
			public const int paymentBrand = 2131296428;
			
			public const int paymentOptionAlipay = 2131296413;
			
			public const int paymentOptionCashier = 2131296412;
			
			public const int paymentOptionCreditCard = 2131296411;
			
			public const int paymentOptionICBC = 2131296415;
			
			public const int paymentOptionWeChat = 2131296414;
			
			public const int paymentTotal = 2131296433;
			
			public const int perUnit = 2131296361;
			
			public const int perWeightUnit = 2131296358;
			
			public const int permission_camera_rationale = 2131296565;
			
			public const int permission_request = 2131296564;
			
			public const int placeCartCode = 2131296385;
			
			public const int pressAgain = 2131296555;
			
			public const int production = 2131296550;
			
			public const int products = 2131296525;
			
			public const int promo = 2131296360;
			
			public const int proxyAddressHint = 2131296548;
			
			public const int push = 2131296541;
			
			public const int pushOrder = 2131296466;
			
			public const int qa = 2131296553;
			
			public const int rateAddComment = 2131296399;
			
			public const int rateBtn = 2131296398;
			
			public const int rateNeverAskAgain = 2131296401;
			
			public const int rateNotNow = 2131296400;
			
			public const int rateTitle = 2131296397;
			
			public const int reliable = 2131296526;
			
			public const int removeCartCancel = 2131296355;
			
			public const int removeCartCode = 2131296354;
			
			public const int rescan = 2131296542;
			
			public const int resetOrder = 2131296461;
			
			public const int resetScale = 2131296514;
			
			public const int resetWave = 2131296515;
			
			public const int resizeAllTotal = 2131296327;
			
			public const int reward = 2131296366;
			
			public const int sampling = 2131296472;
			
			public const int samplingApp = 2131296683;
			
			public const int samplingSignIn = 2131296686;
			
			public const int save = 2131296549;
			
			public const int saveCardDetails = 2131296416;
			
			public const int scanBoxCode = 2131296384;
			
			public const int scanCart = 2131296457;
			
			public const int scanCartCode = 2131296349;
			
			public const int scanItemCode = 2131296357;
			
			public const int scanMemberCard = 2131296664;
			
			public const int scanMultipleCartCode = 2131296351;
			
			public const int scanMultipleCartDone = 2131296352;
			
			public const int scanMultipleCartRemove = 2131296353;
			
			public const int searchStore = 2131296477;
			
			public const int searchTransaction = 2131296485;
			
			public const int search_menu_title = 2131296288;
			
			public const int second = 2131296389;
			
			public const int securityTag = 2131296367;
			
			public const int securityTagRestriction = 2131296518;
			
			public const int selectProxy = 2131296547;
			
			public const int selectServer = 2131296545;
			
			public const int serverIp = 2131296328;
			
			public const int serviceInactive = 2131296512;
			
			public const int share = 2131296451;
			
			public const int shouldChangeEulaLanguage = 2131296336;
			
			public const int showCode = 2131296396;
			
			public const int showMinimalMenuOnly = 2131296346;
			
			public const int singleItem = 2131296530;
			
			public const int sixth = 2131296393;
			
			public const int startNewOrder = 2131296454;
			
			public const int startNewOrderText = 2131296455;
			
			public const int status = 2131296524;
			
			public const int status_bar_notification_info_overflow = 2131296314;
			
			public const int store = 2131296476;
			
			public const int storeSelectionSearchHint = 2131296479;
			
			public const int mivalin = 2131296330;
			
			public const int swapDevice = 2131296543;
			
			public const int switchTo = 2131296680;
			
			public const int symbol = 2131296319;
			
			public const int symbolGravity = 2131296320;
			
			public const int systemverify = 2131296394;
			
			public const int tasks = 2131296474;
			
			public const int taxExcludedText = 2131296668;
			
			public const int taxIncludedText = 2131296667;
			
			public const int termsAndConditions = 2131296464;
			
			public const int third = 2131296390;
			
			public const int totalItems = 2131296484;
			
			public const int totalSum = 2131296487;
			
			public const int transactionCancelled = 2131296537;
			
			public const int transactionFailed = 2131296434;
			
			public const int transactionInProgress = 2131296536;
			
			public const int transactionNumber = 2131296456;
			
			/// <summary>
			/// transactionPaid through transactionValidationUnderweight are nine adjacent IDs,
			/// 2131296532 to 2131296540. transactionSuccess (2131296431), transactionFailed
			/// (2131296434) and transaction_validation (2131296523) sit outside that run, so no
			/// status text can be reached by adding an offset to another.
			/// </summary>
			public const int transactionPaid = 2131296532;
			
			public const int transactionPendingApproval = 2131296534;
			
			public const int transactionPendingPayment = 2131296533;
			
			public const int transactionSuccess = 2131296431;
			
			public const int transactionValidated = 2131296535;
			
			public const int transactionValidationFailed = 2131296538;
			
			public const int transactionValidationOverweight = 2131296539;
			
			public const int transactionValidationUnderweight = 2131296540;
			
			public const int transaction_validation = 2131296523;
			
			public const int transactions = 2131296482;
			
			public const int tryAgain = 2131296559;
			
			public const int uat = 2131296552;
			
			public const int updatingTotals = 2131296669;
			
			public const int upgradeNow = 2131296544;
			
			public const int useAnimations = 2131296345;
			
			public const int useDifferentCardBtn = 2131296429;
			
			public const int verification = 2131296488;
			
			public const int verifone3DSecureUrl = 2131296334;
			
			public const int verifoneConnectionError = 2131296445;
			
			public const int verifoneHybridUrl = 2131296333;
			
			public const int verifoneRedirectUrl = 2131296335;
			
			public const int viewHistoricalTransactionText = 2131296449;
			
			public const int wanderer = 2131296528;
			
			public const int waves = 2131296470;
			
			public const int weight = 2131296513;
			
			public const int weightUnit = 2131296359;
			
			public const int yes = 2131296363;
			
			/// <summary>
			/// This is the last entry declared in the list but not the highest ID: 2131296368 is
			/// entry 112. The highest is Description_92005 at 2131296688, entry 432.
			/// </summary>
			public const int zeroQuantityError = 2131296368;
			
			/// <summary>
			/// This is the same one-time refresh hook as Layout's, run when String is first
			/// initialized.
			/// </summary>
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}

		// layouts and strings the code uses that the generated lists lack; values are new
		// the manual-barcode dialog
		public partial class Layout
		{
			/// <summary>
			/// Reopens the partial Layout class, so this constant merges into Resource.Layout. Its
			/// name must differ from every other Layout constant in any part, or the build fails.
			/// Android resolves the number passed at run time, not the name, so this value has to
			/// agree with the ID the packaged resources give manualbarcode.
			/// </summary>
			public const int manualbarcode = 2131951616;
		}

		// the sampling kiosk's screens (GarnonoWeight/Box/BoxItem/Settings views) and the strings they show
		public partial class Layout
		{
			/// <summary>
			/// These are four consecutive IDs, 2131952216 to 2131952219, one per screen, declared
			/// in the same order as their values.
			/// </summary>
			public const int samplingScanItem = 2131952216;
			public const int samplingWeight = 2131952217;
			public const int samplingBox = 2131952218;
			public const int samplingSettings = 2131952219;
		}

		public partial class String
		{
			/// <summary>
			/// These are fifteen consecutive IDs, 2131297600 through 2131297614, in declaration
			/// order. They merge into Resource.String alongside the entries above and must not
			/// reuse any name declared there.
			/// </summary>
			public const int addSample = 2131297600;
			public const int barcode = 2131297601;
			public const int cartId = 2131297602;
			public const int currentWeight = 2131297603;
			public const int deleteLastSample = 2131297604;
			public const int enterWeight = 2131297605;
			public const int newWeight = 2131297606;
			public const int samples = 2131297607;
			public const int weighOnBox = 2131297608;
			/// <summary>
			/// The 92002 to 92004 pairs keep the earlier layout, with the title one below its
			/// description: 2131297609 and 2131297610. They sit beside Title_92001 and Title_92005
			/// from the list above, though at much higher IDs.
			/// </summary>
			public const int Title_92002 = 2131297609;
			public const int Description_92002 = 2131297610;
			public const int Title_92003 = 2131297611;
			public const int Description_92003 = 2131297612;
			public const int Title_92004 = 2131297613;
			public const int Description_92004 = 2131297614;
		}

		// the Exit screen (ExitAppView)
		public partial class Layout
		{
			/// <summary>
			/// A partial block holding one constant. Like every Layout part, it adds to the single
			/// Resource.Layout class rather than creating a new one.
			/// </summary>
			public const int exit_app_view = 2131952400;
		}

		// the admin console's PIN pad and settings (AdminConsoleSignInView, AdminConsoleSettingsView)
		public partial class Layout
		{
			/// <summary>
			/// Two consecutive IDs, 2131952500 and 2131952501, one per screen. They are placed in
			/// this part of Layout like the other added blocks.
			/// </summary>
			public const int admin_console_sign_in = 2131952500;
			public const int admin_console_settings = 2131952501;
		}
	}
}
#pragma warning restore 1591
