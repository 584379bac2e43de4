#pragma warning disable 1591

namespace com.mivalin.android.garvevik
{
    public partial class Resource {
        
        public partial class Id {
            
            // aapt resource value: 2131492925
            public const int ALT = 2131492925;
            
            // aapt resource value: 2131493276
            public const int BarcodeEditText = 2131493276;
            
            // aapt resource value: 2131493373
            public const int ButtonsLayout = 2131493373;
            
            // aapt resource value: 2131492926
            public const int CTRL = 2131492926;
            
            // aapt resource value: 2131493346
            public const int CheckoutRelativeLayout = 2131493346;
            
            // aapt resource value: 2131493339
            public const int ChooseOptionListView = 2131493339;
            
            // aapt resource value: 2131493336
            public const int ChooseOptionTvContainerLayout = 2131493336;
            
            // aapt resource value: 2131493275
            public const int EnterBarcodeSubtitleTextView = 2131493275;
            
            // aapt resource value: 2131493274
            public const int EnterBarcodeTitleTextView = 2131493274;
            
            // aapt resource value: 2131492927
            public const int FUNCTION = 2131492927;
            
            // aapt resource value: 2131493179
            public const int LinearLayout02 = 2131493179;
            
            // aapt resource value: 2131492928
            public const int META = 2131492928;
            
            // aapt resource value: 2131492901
            public const int MvxBindableListItemTagUnique = 2131492901;
            
            // aapt resource value: 2131492900
            public const int MvxBindingTagUnique = 2131492900;
            
            // aapt resource value: 2131493401
            public const int PersonalDetailsLayout = 2131493401;
            
            // aapt resource value: 2131492929
            public const int SHIFT = 2131492929;
            
            // aapt resource value: 2131492930
            public const int SYM = 2131492930;
            
            // aapt resource value: 2131493273
            public const int ScanImage = 2131493273;
            
            // aapt resource value: 2131493316
            public const int StartLayout = 2131493316;
            
            // aapt resource value: 2131493307
            public const int TitleLayout = 2131493307;
            
            // aapt resource value: 2131493173
            public const int TransactionLayout = 2131493173;
            
            // aapt resource value: 2131493260
            public const int WeightUnit = 2131493260;
            
            // aapt resource value: 2131493290
            public const int action0 = 2131493290;
            
            // aapt resource value: 2131493028
            public const int action_bar = 2131493028;
            
            // aapt resource value: 2131492865
            public const int action_bar_activity_content = 2131492865;
            
            // aapt resource value: 2131493027
            public const int action_bar_container = 2131493027;
            
            // aapt resource value: 2131493023
            public const int action_bar_root = 2131493023;
            
            // aapt resource value: 2131492866
            public const int action_bar_spinner = 2131492866;
            
            // aapt resource value: 2131492993
            public const int action_bar_subtitle = 2131492993;
            
            // aapt resource value: 2131492992
            public const int action_bar_title = 2131492992;
            
            // aapt resource value: 2131493287
            public const int action_container = 2131493287;
            
            // aapt resource value: 2131493029
            public const int action_context_bar = 2131493029;
            
            // aapt resource value: 2131493294
            public const int action_divider = 2131493294;
            
            // aapt resource value: 2131493288
            public const int action_image = 2131493288;
            
            // aapt resource value: 2131492867
            public const int action_menu_divider = 2131492867;
            
            // aapt resource value: 2131492868
            public const int action_menu_presenter = 2131492868;
            
            // aapt resource value: 2131493025
            public const int action_mode_bar = 2131493025;
            
            // aapt resource value: 2131493024
            public const int action_mode_bar_stub = 2131493024;
            
            // aapt resource value: 2131492994
            public const int action_mode_close_button = 2131492994;
            
            // aapt resource value: 2131493289
            public const int action_text = 2131493289;
            
            // aapt resource value: 2131493303
            public const int actions = 2131493303;
            
            // aapt resource value: 2131493106
            public const int activeOrderTextView = 2131493106;
            
            // aapt resource value: 2131493105
            public const int activeOrdersRelativeLayout = 2131493105;
            
            // aapt resource value: 2131493082
            public const int activeOrdersTextView = 2131493082;
            
            // aapt resource value: 2131492995
            public const int activity_chooser_view_content = 2131492995;
            
            // aapt resource value: 2131492914
            public const int add = 2131492914;
            
            // aapt resource value: 2131493353
            public const int addCommentRelativeLayout = 2131493353;
            
            // aapt resource value: 2131493195
            public const int addItemTv = 2131493195;
            
            // aapt resource value: 2131492902
            public const int adjust_height = 2131492902;
            
            // aapt resource value: 2131492903
            public const int adjust_width = 2131492903;
            
            // aapt resource value: 2131493110
            public const int adminDashboardlayout = 2131493110;
            
            // aapt resource value: 2131493280
            public const int adminLogOutButton = 2131493280;
            
            // aapt resource value: 2131493271
            public const int adminLoginButton = 2131493271;
            
            // aapt resource value: 2131493048
            public const int adminOrderBottomTV = 2131493048;
            
            // aapt resource value: 2131493045
            public const int adminOrderCellIcon = 2131493045;
            
            // aapt resource value: 2131493118
            public const int adminOrderDarkView = 2131493118;
            
            // aapt resource value: 2131493120
            public const int adminOrderRV = 2131493120;
            
            // aapt resource value: 2131493047
            public const int adminOrderTV = 2131493047;
            
            // aapt resource value: 2131493054
            public const int adminOrderTitleIconIV = 2131493054;
            
            // aapt resource value: 2131493052
            public const int adminOrderTitleTotalTV = 2131493052;
            
            // aapt resource value: 2131493053
            public const int adminOrderTotalPriceTV = 2131493053;
            
            // aapt resource value: 2131493055
            public const int adminTitleItemCountTV = 2131493055;
            
            // aapt resource value: 2131493044
            public const int admin_order_status_background = 2131493044;
            
            // aapt resource value: 2131493014
            public const int alertTitle = 2131493014;
            
            // aapt resource value: 2131492968
            public const int all = 2131492968;
            
            // aapt resource value: 2131492931
            public const int always = 2131492931;
            
            // aapt resource value: 2131493402
            public const int amountText = 2131493402;
            
            // aapt resource value: 2131493224
            public const int approveBtn = 2131493224;
            
            // aapt resource value: 2131493318
            public const int approveIntervention = 2131493318;
            
            // aapt resource value: 2131493317
            public const int aprrovedText = 2131493317;
            
            // aapt resource value: 2131493251
            public const int arrow = 2131493251;
            
            // aapt resource value: 2131492982
            public const int async = 2131492982;
            
            // aapt resource value: 2131492945
            public const int auto = 2131492945;
            
            // aapt resource value: 2131493240
            public const int avgWeightTv = 2131493240;
            
            // aapt resource value: 2131493167
            public const int backBtnLayout = 2131493167;
            
            // aapt resource value: 2131493074
            public const int backLayout = 2131493074;
            
            // aapt resource value: 2131493380
            public const int badgeCircle = 2131493380;
            
            // aapt resource value: 2131493306
            public const int barcodeTextView = 2131493306;
            
            // aapt resource value: 2131492977
            public const int barrier = 2131492977;
            
            // aapt resource value: 2131492922
            public const int beginning = 2131492922;
            
            // aapt resource value: 2131492983
            public const int blocking = 2131492983;
            
            // aapt resource value: 2131492936
            public const int bottom = 2131492936;
            
            // aapt resource value: 2131493326
            public const int bottomLayout = 2131493326;
            
            // aapt resource value: 2131493269
            public const int bottomLinearLayout = 2131493269;
            
            // aapt resource value: 2131493331
            public const int boxcamera = 2131493331;
            
            // aapt resource value: 2131493130
            public const int btnLayout = 2131493130;
            
            // aapt resource value: 2131493309
            public const int btnsLinearLayout = 2131493309;
            
            // aapt resource value: 2131493223
            public const int buttonLayout = 2131493223;
            
            // aapt resource value: 2131493001
            public const int buttonPanel = 2131493001;
            
            // aapt resource value: 2131493113
            public const int buttonsLayout = 2131493113;
            
            // aapt resource value: 2131493138
            public const int cancelBtn = 2131493138;
            
            // aapt resource value: 2131493068
            public const int cancelButton = 2131493068;
            
            // aapt resource value: 2131493291
            public const int cancel_action = 2131493291;
            
            // aapt resource value: 2131493412
            public const int cardCvvEditText = 2131493412;
            
            // aapt resource value: 2131493403
            public const int cardDetailsLayout = 2131493403;
            
            // aapt resource value: 2131493410
            public const int cardExpEditText = 2131493410;
            
            // aapt resource value: 2131493408
            public const int cardNoEditText = 2131493408;
            
            // aapt resource value: 2131493407
            public const int cardNumberLayout = 2131493407;
            
            // aapt resource value: 2131493286
            public const int cartImageView = 2131493286;
            
            // aapt resource value: 2131493418
            public const int cartsRecyclerView = 2131493418;
            
            // aapt resource value: 2131493404
            public const int cbButton = 2131493404;
            
            // aapt resource value: 2131493046
            public const int cellTextContainer = 2131493046;
            
            // aapt resource value: 2131492944
            public const int center = 2131492944;
            
            // aapt resource value: 2131492986
            public const int centerHorizontal = 2131492986;
            
            // aapt resource value: 2131492987
            public const int centerVertical = 2131492987;
            
            // aapt resource value: 2131492949
            public const int center_horizontal = 2131492949;
            
            // aapt resource value: 2131492950
            public const int center_vertical = 2131492950;
            
            // aapt resource value: 2131492978
            public const int chains = 2131492978;
            
            // aapt resource value: 2131493283
            public const int changeLanguageSpinner = 2131493283;
            
            // aapt resource value: 2131493392
            public const int changeProxyLinearLayout = 2131493392;
            
            // aapt resource value: 2131493386
            public const int changeServerLayout = 2131493386;
            
            // aapt resource value: 2131493388
            public const int changeServerLinearLayout = 2131493388;
            
            // aapt resource value: 2131493414
            public const int checkBox = 2131493414;
            
            // aapt resource value: 2131493415
            public const int checkBoxText = 2131493415;
            
            // aapt resource value: 2131493021
            public const int checkbox = 2131493021;
            
            // aapt resource value: 2131493379
            public const int checkoutButton = 2131493379;
            
            // aapt resource value: 2131493378
            public const int checkoutLayout = 2131493378;
            
            // aapt resource value: 2131493324
            public const int checkoutStationsNavBtn = 2131493324;
            
            // aapt resource value: 2131493186
            public const int chkState = 2131493186;
            
            // aapt resource value: 2131493337
            public const int choolseOptionTv = 2131493337;
            
            // aapt resource value: 2131493299
            public const int chronometer = 2131493299;
            
            // aapt resource value: 2131493067
            public const int clearSearchButton = 2131493067;
            
            // aapt resource value: 2131492965
            public const int clip_horizontal = 2131492965;
            
            // aapt resource value: 2131492966
            public const int clip_vertical = 2131492966;
            
            // aapt resource value: 2131493225
            public const int closeBtn = 2131493225;
            
            // aapt resource value: 2131493278
            public const int closeButton = 2131493278;
            
            // aapt resource value: 2131493097
            public const int closerTextView = 2131493097;
            
            // aapt resource value: 2131492932
            public const int collapseActionView = 2131492932;
            
            // aapt resource value: 2131493382
            public const int constraintLayout1 = 2131493382;
            
            // aapt resource value: 2131493142
            public const int container = 2131493142;
            
            // aapt resource value: 2131493080
            public const int containerLinearLayout = 2131493080;
            
            // aapt resource value: 2131493017
            public const int content = 2131493017;
            
            // aapt resource value: 2131493421
            public const int contentFrame = 2131493421;
            
            // aapt resource value: 2131493062
            public const int contentLayout = 2131493062;
            
            // aapt resource value: 2131493004
            public const int contentPanel = 2131493004;
            
            // aapt resource value: 2131493420
            public const int continueButton = 2131493420;
            
            // aapt resource value: 2131493143
            public const int coordinator = 2131493143;
            
            // aapt resource value: 2131493050
            public const int currencyTextView = 2131493050;
            
            // aapt resource value: 2131493011
            public const int custom = 2131493011;
            
            // aapt resource value: 2131493010
            public const int customPanel = 2131493010;
            
            // aapt resource value: 2131493411
            public const int cvvLayout = 2131493411;
            
            // aapt resource value: 2131493284
            public const int dddRelativeLayout = 2131493284;
            
            // aapt resource value: 2131493285
            public const int dddWebView = 2131493285;
            
            // aapt resource value: 2131493026
            public const int decor_content_parent = 2131493026;
            
            // aapt resource value: 2131492998
            public const int default_activity_button = 2131492998;
            
            // aapt resource value: 2131493244
            public const int deleteImageView = 2131493244;
            
            // aapt resource value: 2131493243
            public const int deleteSwipeRelative = 2131493243;
            
            // aapt resource value: 2131493256
            public const int depositAmount = 2131493256;
            
            // aapt resource value: 2131493255
            public const int depositLayout = 2131493255;
            
            // aapt resource value: 2131493257
            public const int depositText = 2131493257;
            
            // aapt resource value: 2131493133
            public const int descriptionTextView = 2131493133;
            
            // aapt resource value: 2131493145
            public const int design_bottom_sheet = 2131493145;
            
            // aapt resource value: 2131493150
            public const int design_menu_item_action_area = 2131493150;
            
            // aapt resource value: 2131493149
            public const int design_menu_item_action_area_stub = 2131493149;
            
            // aapt resource value: 2131493148
            public const int design_menu_item_text = 2131493148;
            
            // aapt resource value: 2131493147
            public const int design_navigation_view = 2131493147;
            
            // aapt resource value: 2131493281
            public const int detailsTextView = 2131493281;
            
            // aapt resource value: 2131493137
            public const int dialogCnacelButton = 2131493137;
            
            // aapt resource value: 2131493132
            public const int dialogImageView = 2131493132;
            
            // aapt resource value: 2131493134
            public const int dialogOkButton = 2131493134;
            
            // aapt resource value: 2131493129
            public const int dialogText = 2131493129;
            
            // aapt resource value: 2131492979
            public const int dimensions = 2131492979;
            
            // aapt resource value: 2131492980
            public const int direct = 2131492980;
            
            // aapt resource value: 2131492908
            public const int disableHome = 2131492908;
            
            // aapt resource value: 2131493277
            public const int doneButton = 2131493277;
            
            // aapt resource value: 2131493112
            public const int doneTextView = 2131493112;
            
            // aapt resource value: 2131493119
            public const int dotsMenuListView = 2131493119;
            
            // aapt resource value: 2131493056
            public const int drawer_layout = 2131493056;
            
            // aapt resource value: 2131493354
            public const int editText1 = 2131493354;
            
            // aapt resource value: 2131493030
            public const int edit_query = 2131493030;
            
            // aapt resource value: 2131492923
            public const int end = 2131492923;
            
            // aapt resource value: 2131493305
            public const int end_padder = 2131493305;
            
            // aapt resource value: 2131492938
            public const int enterAlways = 2131492938;
            
            // aapt resource value: 2131492939
            public const int enterAlwaysCollapsed = 2131492939;
            
            // aapt resource value: 2131493360
            public const int enterNameEditText = 2131493360;
            
            // aapt resource value: 2131493359
            public const int enterNameTextView = 2131493359;
            
            // aapt resource value: 2131493175
            public const int errorIcon = 2131493175;
            
            // aapt resource value: 2131493122
            public const int errorItemDtoDescription = 2131493122;
            
            // aapt resource value: 2131493121
            public const int errorItemDtoImage = 2131493121;
            
            // aapt resource value: 2131493177
            public const int errorLayout = 2131493177;
            
            // aapt resource value: 2131493170
            public const int errorOfflineListView = 2131493170;
            
            // aapt resource value: 2131493178
            public const int errorTextView = 2131493178;
            
            // aapt resource value: 2131493184
            public const int eulaApproveBtn = 2131493184;
            
            // aapt resource value: 2131493189
            public const int eulaCloseBtn = 2131493189;
            
            // aapt resource value: 2131493183
            public const int eulaExitBtn = 2131493183;
            
            // aapt resource value: 2131493185
            public const int eulaReadOnlyTitleLayout = 2131493185;
            
            // aapt resource value: 2131493188
            public const int eulaReadOnlyWebView = 2131493188;
            
            // aapt resource value: 2131493187
            public const int eulaTitle = 2131493187;
            
            // aapt resource value: 2131493181
            public const int eulaTitleLayout = 2131493181;
            
            // aapt resource value: 2131493182
            public const int eulaWebView = 2131493182;
            
            // aapt resource value: 2131493398
            public const int exitAppBtn = 2131493398;
            
            // aapt resource value: 2131492940
            public const int exitUntilCollapsed = 2131492940;
            
            // aapt resource value: 2131492996
            public const int expand_activities_button = 2131492996;
            
            // aapt resource value: 2131493020
            public const int expanded_menu = 2131493020;
            
            // aapt resource value: 2131493409
            public const int expiryLayout = 2131493409;
            
            // aapt resource value: 2131493086
            public const int failedValidationTextView = 2131493086;
            
            // aapt resource value: 2131493363
            public const int fieldsLayout = 2131493363;
            
            // aapt resource value: 2131492962
            public const int fill = 2131492962;
            
            // aapt resource value: 2131492967
            public const int fill_horizontal = 2131492967;
            
            // aapt resource value: 2131492951
            public const int fill_vertical = 2131492951;
            
            // aapt resource value: 2131492963
            public const int filled = 2131492963;
            
            // aapt resource value: 2131493104
            public const int filterImageView = 2131493104;
            
            // aapt resource value: 2131493109
            public const int filterRecyclerView = 2131493109;
            
            // aapt resource value: 2131493108
            public const int filterRelativeLayout = 2131493108;
            
            // aapt resource value: 2131493310
            public const int finishBtn = 2131493310;
            
            // aapt resource value: 2131492960
            public const int @fixed = 2131492960;
            
            // aapt resource value: 2131492984
            public const int forever = 2131492984;
            
            // aapt resource value: 2131493117
            public const int fragmentLayout = 2131493117;
            
            // aapt resource value: 2131493330
            public const int getWeightBtn = 2131493330;
            
            // aapt resource value: 2131492874
            public const int ghost_view = 2131492874;
            
            // aapt resource value: 2131492969
            public const int gone = 2131492969;
            
            // aapt resource value: 2131493016
            public const int group_divider = 2131493016;
            
            // aapt resource value: 2131493214
            public const int historicalHeaderLayout = 2131493214;
            
            // aapt resource value: 2131493210
            public const int historicalTransactionAmount = 2131493210;
            
            // aapt resource value: 2131493209
            public const int historicalTransactionDate = 2131493209;
            
            // aapt resource value: 2131493217
            public const int historicalTransactionHeaderAmount = 2131493217;
            
            // aapt resource value: 2131493216
            public const int historicalTransactionHeaderDate = 2131493216;
            
            // aapt resource value: 2131493215
            public const int historicalTransactionHeaderId = 2131493215;
            
            // aapt resource value: 2131493218
            public const int historicalTransactionHeaderViewBtn = 2131493218;
            
            // aapt resource value: 2131493208
            public const int historicalTransactionId = 2131493208;
            
            // aapt resource value: 2131493220
            public const int historicalTransactionsLv = 2131493220;
            
            // aapt resource value: 2131493219
            public const int historicalVerticalSeparatorLayout = 2131493219;
            
            // aapt resource value: 2131493212
            public const int historicaltransactionslayout = 2131493212;
            
            // aapt resource value: 2131492869
            public const int home = 2131492869;
            
            // aapt resource value: 2131492909
            public const int homeAsUp = 2131492909;
            
            // aapt resource value: 2131493202
            public const int ibAddButton = 2131493202;
            
            // aapt resource value: 2131493248
            public const int ibDeleteButton = 2131493248;
            
            // aapt resource value: 2131493000
            public const int icon = 2131493000;
            
            // aapt resource value: 2131493083
            public const int iconImageView = 2131493083;
            
            // aapt resource value: 2131493304
            public const int icon_group = 2131493304;
            
            // aapt resource value: 2131492933
            public const int ifRoom = 2131492933;
            
            // aapt resource value: 2131492997
            public const int image = 2131492997;
            
            // aapt resource value: 2131493168
            public const int imageView1 = 2131493168;
            
            // aapt resource value: 2131493230
            public const int imageView11 = 2131493230;
            
            // aapt resource value: 2131493258
            public const int indicator = 2131493258;
            
            // aapt resource value: 2131493300
            public const int info = 2131493300;
            
            // aapt resource value: 2131493100
            public const int infoTextView = 2131493100;
            
            // aapt resource value: 2131493115
            public const int interventionButton = 2131493115;
            
            // aapt resource value: 2131493319
            public const int interventionLayout = 2131493319;
            
            // aapt resource value: 2131493321
            public const int interventionList = 2131493321;
            
            // aapt resource value: 2131493221
            public const int interventionMessage = 2131493221;
            
            // aapt resource value: 2131493325
            public const int interventionsNavBtn = 2131493325;
            
            // aapt resource value: 2131493136
            public const int invalidPasswordTextView = 2131493136;
            
            // aapt resource value: 2131492970
            public const int invisible = 2131492970;
            
            // aapt resource value: 2131493139
            public const int invisibleLayout = 2131493139;
            
            // aapt resource value: 2131493348
            public const int invisibleView = 2131493348;
            
            // aapt resource value: 2131493233
            public const int invoiceBottomLayout = 2131493233;
            
            // aapt resource value: 2131493231
            public const int invoicelayout = 2131493231;
            
            // aapt resource value: 2131493232
            public const int invoicepdfview = 2131493232;
            
            // aapt resource value: 2131492985
            public const int italic = 2131492985;
            
            // aapt resource value: 2131493227
            public const int itemBarcode = 2131493227;
            
            // aapt resource value: 2131493094
            public const int itemCountTextView = 2131493094;
            
            // aapt resource value: 2131493092
            public const int itemImageView = 2131493092;
            
            // aapt resource value: 2131493226
            public const int itemName = 2131493226;
            
            // aapt resource value: 2131493093
            public const int itemNameTextView = 2131493093;
            
            // aapt resource value: 2131493262
            public const int itemNamelayout = 2131493262;
            
            // aapt resource value: 2131493098
            public const int itemPriceTextView = 2131493098;
            
            // aapt resource value: 2131493099
            public const int itemReliabilityTextView = 2131493099;
            
            // aapt resource value: 2131492864
            public const int item_touch_helper_previous_elevation = 2131492864;
            
            // aapt resource value: 2131493101
            public const int itemsRecyclerView = 2131493101;
            
            // aapt resource value: 2131493089
            public const int itemsTextView = 2131493089;
            
            // aapt resource value: 2131493206
            public const int ivItemImage2 = 2131493206;
            
            // aapt resource value: 2131492946
            public const int labeled = 2131492946;
            
            // aapt resource value: 2131493263
            public const int languageTextView = 2131493263;
            
            // aapt resource value: 2131493141
            public const int largeLabel = 2131493141;
            
            // aapt resource value: 2131493369
            public const int lastCardTv = 2131493369;
            
            // aapt resource value: 2131493207
            public const int layout1 = 2131493207;
            
            // aapt resource value: 2131492952
            public const int left = 2131492952;
            
            // aapt resource value: 2131493161
            public const int leftLayout = 2131493161;
            
            // aapt resource value: 2131492892
            public const int line1 = 2131492892;
            
            // aapt resource value: 2131492893
            public const int line3 = 2131492893;
            
            // aapt resource value: 2131493172
            public const int linearLayout1 = 2131493172;
            
            // aapt resource value: 2131493157
            public const int linearLayout2 = 2131493157;
            
            // aapt resource value: 2131492905
            public const int listMode = 2131492905;
            
            // aapt resource value: 2131493222
            public const int listView1 = 2131493222;
            
            // aapt resource value: 2131493338
            public const int listViewContainerLayout = 2131493338;
            
            // aapt resource value: 2131492999
            public const int list_item = 2131492999;
            
            // aapt resource value: 2131493266
            public const int loadingImage = 2131493266;
            
            // aapt resource value: 2131493264
            public const int loadingProgressBar = 2131493264;
            
            // aapt resource value: 2131493267
            public const int loadingProgressWheel = 2131493267;
            
            // aapt resource value: 2131493159
            public const int lvItemsList = 2131493159;
            
            // aapt resource value: 2131493079
            public const int mainLayout = 2131493079;
            
            // aapt resource value: 2131493152
            public const int mainLinearLayout = 2131493152;
            
            // aapt resource value: 2131493340
            public const int mainPaymentLayout = 2131493340;
            
            // aapt resource value: 2131493341
            public const int mainPaymentOptionRelativeLayout = 2131493341;
            
            // aapt resource value: 2131493396
            public const int mainRelativeLayout = 2131493396;
            
            // aapt resource value: 2131493127
            public const int mainSpinnerLayout = 2131493127;
            
            // aapt resource value: 2131493085
            public const int mainView = 2131493085;
            
            // aapt resource value: 2131493058
            public const int mainnav = 2131493058;
            
            // aapt resource value: 2131493057
            public const int mainscanlayout = 2131493057;
            
            // aapt resource value: 2131493423
            public const int masked = 2131493423;
            
            // aapt resource value: 2131493405
            public const int mcButton = 2131493405;
            
            // aapt resource value: 2131493293
            public const int media_actions = 2131493293;
            
            // aapt resource value: 2131493071
            public const int menuLayout = 2131493071;
            
            // aapt resource value: 2131493268
            public const int menuListView = 2131493268;
            
            // aapt resource value: 2131493043
            public const int message = 2131493043;
            
            // aapt resource value: 2131493314
            public const int messageText = 2131493314;
            
            // aapt resource value: 2131492924
            public const int middle = 2131492924;
            
            // aapt resource value: 2131492957
            public const int mini = 2131492957;
            
            // aapt resource value: 2131493252
            public const int mivtzaSml = 2131493252;
            
            // aapt resource value: 2131493377
            public const int moreThanOneCartButton = 2131493377;
            
            // aapt resource value: 2131492884
            public const int mtrl_child_content_container = 2131492884;
            
            // aapt resource value: 2131492885
            public const int mtrl_internal_children_alpha_tag = 2131492885;
            
            // aapt resource value: 2131492915
            public const int multiply = 2131492915;
            
            // aapt resource value: 2131492990
            public const int myTextSize = 2131492990;
            
            // aapt resource value: 2131493203
            public const int namelayout = 2131493203;
            
            // aapt resource value: 2131493193
            public const int navBackLargeTv = 2131493193;
            
            // aapt resource value: 2131493160
            public const int navBarLayout = 2131493160;
            
            // aapt resource value: 2131493162
            public const int navBtnLayout = 2131493162;
            
            // aapt resource value: 2131493072
            public const int navbtniv = 2131493072;
            
            // aapt resource value: 2131493146
            public const int navigation_header_container = 2131493146;
            
            // aapt resource value: 2131492934
            public const int never = 2131492934;
            
            // aapt resource value: 2131492904
            public const int none = 2131492904;
            
            // aapt resource value: 2131492906
            public const int normal = 2131492906;
            
            // aapt resource value: 2131493070
            public const int normalNavBarLayout = 2131493070;
            
            // aapt resource value: 2131493357
            public const int notNowTv = 2131493357;
            
            // aapt resource value: 2131493302
            public const int notification_background = 2131493302;
            
            // aapt resource value: 2131493296
            public const int notification_main_column = 2131493296;
            
            // aapt resource value: 2131493295
            public const int notification_main_column_container = 2131493295;
            
            // aapt resource value: 2131493384
            public const int numberOfCartsTextView = 2131493384;
            
            // aapt resource value: 2131493165
            public const int numberOfItemsScanned = 2131493165;
            
            // aapt resource value: 2131493282
            public const int numberOfItemsTextView = 2131493282;
            
            // aapt resource value: 2131493131
            public const int okBtn = 2131493131;
            
            // aapt resource value: 2131493171
            public const int okButton = 2131493171;
            
            // aapt resource value: 2131493327
            public const int operatorStoreSelectionlayout = 2131493327;
            
            // aapt resource value: 2131493311
            public const int operator_boxes_listlayout = 2131493311;
            
            // aapt resource value: 2131493322
            public const int operator_interventions_list = 2131493322;
            
            // aapt resource value: 2131493335
            public const int operator_view_boxlayout = 2131493335;
            
            // aapt resource value: 2131493111
            public const int orderIdRelativeLayout = 2131493111;
            
            // aapt resource value: 2131493087
            public const int orderIdTextView = 2131493087;
            
            // aapt resource value: 2131493107
            public const int orderListRecyclerView = 2131493107;
            
            // aapt resource value: 2131493323
            public const int ordersListNavBtn = 2131493323;
            
            // aapt resource value: 2131492964
            public const int outline = 2131492964;
            
            // aapt resource value: 2131492975
            public const int packed = 2131492975;
            
            // aapt resource value: 2131492955
            public const int parallax = 2131492955;
            
            // aapt resource value: 2131492971
            public const int parent = 2131492971;
            
            // aapt resource value: 2131493003
            public const int parentPanel = 2131493003;
            
            // aapt resource value: 2131492875
            public const int parent_matrix = 2131492875;
            
            // aapt resource value: 2131492989
            public const int part = 2131492989;
            
            // aapt resource value: 2131493135
            public const int passwordEditText = 2131493135;
            
            // aapt resource value: 2131493370
            public const int paymentBrandNoTextView = 2131493370;
            
            // aapt resource value: 2131493368
            public const int paymentBrandTextView = 2131493368;
            
            // aapt resource value: 2131493344
            public const int paymentImageView = 2131493344;
            
            // aapt resource value: 2131493342
            public const int paymentOptionRelativeLayout = 2131493342;
            
            // aapt resource value: 2131493343
            public const int paymentOptionTitle = 2131493343;
            
            // aapt resource value: 2131492972
            public const int percent = 2131492972;
            
            // aapt resource value: 2131492956
            public const int pin = 2131492956;
            
            // aapt resource value: 2131493419
            public const int placeCartTextView = 2131493419;
            
            // aapt resource value: 2131493201
            public const int pluslayout = 2131493201;
            
            // aapt resource value: 2131493245
            public const int plusminuslayout = 2131493245;
            
            // aapt resource value: 2131493126
            public const int popupBarcodeCloseBT = 2131493126;
            
            // aapt resource value: 2131493125
            public const int popupBarcodeIV = 2131493125;
            
            // aapt resource value: 2131493124
            public const int popupBarcodeTV = 2131493124;
            
            // aapt resource value: 2131493345
            public const int posPaymentRoot = 2131493345;
            
            // aapt resource value: 2131493116
            public const int productsButton = 2131493116;
            
            // aapt resource value: 2131493242
            public const int progressBar = 2131493242;
            
            // aapt resource value: 2131493123
            public const int progressBar1 = 2131493123;
            
            // aapt resource value: 2131493241
            public const int progressLayout1 = 2131493241;
            
            // aapt resource value: 2131492870
            public const int progress_circular = 2131492870;
            
            // aapt resource value: 2131492871
            public const int progress_horizontal = 2131492871;
            
            // aapt resource value: 2131493253
            public const int promoTextTv = 2131493253;
            
            // aapt resource value: 2131493393
            public const int proxyEditText = 2131493393;
            
            // aapt resource value: 2131493391
            public const int proxyTextView = 2131493391;
            
            // aapt resource value: 2131493077
            public const int pullToRefresh = 2131493077;
            
            // aapt resource value: 2131493347
            public const int qrCodeIv = 2131493347;
            
            // aapt resource value: 2131493235
            public const int qtylayout = 2131493235;
            
            // aapt resource value: 2131493022
            public const int radio = 2131493022;
            
            // aapt resource value: 2131493356
            public const int rateBtn = 2131493356;
            
            // aapt resource value: 2131493352
            public const int rating = 2131493352;
            
            // aapt resource value: 2131493349
            public const int ratingLayout = 2131493349;
            
            // aapt resource value: 2131493351
            public const int ratingRelativeLayout = 2131493351;
            
            // aapt resource value: 2131493332
            public const int rebootWeightBtn = 2131493332;
            
            // aapt resource value: 2131493192
            public const int relativeLayout1 = 2131493192;
            
            // aapt resource value: 2131493194
            public const int relativeLayout2 = 2131493194;
            
            // aapt resource value: 2131493213
            public const int relativeLayout4 = 2131493213;
            
            // aapt resource value: 2131493372
            public const int relativeLayoutLine = 2131493372;
            
            // aapt resource value: 2131493385
            public const int removeCartButton = 2131493385;
            
            // aapt resource value: 2131493358
            public const int removeCartTextView = 2131493358;
            
            // aapt resource value: 2131493196
            public const int removeItemTv = 2131493196;
            
            // aapt resource value: 2131493334
            public const int resetWaverButton = 2131493334;
            
            // aapt resource value: 2131493333
            public const int resetWaverLayout = 2131493333;
            
            // aapt resource value: 2131492988
            public const int resize = 2131492988;
            
            // aapt resource value: 2131492991
            public const int resizeFromLength = 2131492991;
            
            // aapt resource value: 2131492953
            public const int right = 2131492953;
            
            // aapt resource value: 2131493315
            public const int rightLayout = 2131493315;
            
            // aapt resource value: 2131493166
            public const int rightLayout1 = 2131493166;
            
            // aapt resource value: 2131493301
            public const int right_icon = 2131493301;
            
            // aapt resource value: 2131493297
            public const int right_side = 2131493297;
            
            // aapt resource value: 2131493200
            public const int rootLayout = 2131493200;
            
            // aapt resource value: 2131493069
            public const int rootNavBarLayout = 2131493069;
            
            // aapt resource value: 2131493272
            public const int roundedMainLayout = 2131493272;
            
            // aapt resource value: 2131493394
            public const int saveButton = 2131493394;
            
            // aapt resource value: 2131493413
            public const int saveDataLayout = 2131493413;
            
            // aapt resource value: 2131492876
            public const int save_image_matrix = 2131492876;
            
            // aapt resource value: 2131492877
            public const int save_non_transition_alpha = 2131492877;
            
            // aapt resource value: 2131492878
            public const int save_scale_type = 2131492878;
            
            // aapt resource value: 2131493367
            public const int savedCardrelativeLayout = 2131493367;
            
            // aapt resource value: 2131493061
            public const int scanAreaLinearLayout = 2131493061;
            
            // aapt resource value: 2131493060
            public const int scanAreaWrapper = 2131493060;
            
            // aapt resource value: 2131493197
            public const int scanBoxImageView = 2131493197;
            
            // aapt resource value: 2131493103
            public const int scanCartImageView = 2131493103;
            
            // aapt resource value: 2131493064
            public const int scanCartWebView = 2131493064;
            
            // aapt resource value: 2131493383
            public const int scanCartsTextView = 2131493383;
            
            // aapt resource value: 2131493158
            public const int scanItemImageView = 2131493158;
            
            // aapt resource value: 2131493153
            public const int scanItemsheader = 2131493153;
            
            // aapt resource value: 2131492916
            public const int screen = 2131492916;
            
            // aapt resource value: 2131492941
            public const int scroll = 2131492941;
            
            // aapt resource value: 2131493009
            public const int scrollIndicatorDown = 2131493009;
            
            // aapt resource value: 2131493005
            public const int scrollIndicatorUp = 2131493005;
            
            // aapt resource value: 2131493006
            public const int scrollView = 2131493006;
            
            // aapt resource value: 2131492961
            public const int scrollable = 2131492961;
            
            // aapt resource value: 2131493075
            public const int searchImageView = 2131493075;
            
            // aapt resource value: 2131493065
            public const int searchNavBarLayout = 2131493065;
            
            // aapt resource value: 2131493066
            public const int searchTextEdit = 2131493066;
            
            // aapt resource value: 2131493320
            public const int searchView = 2131493320;
            
            // aapt resource value: 2131493032
            public const int search_badge = 2131493032;
            
            // aapt resource value: 2131493031
            public const int search_bar = 2131493031;
            
            // aapt resource value: 2131493033
            public const int search_button = 2131493033;
            
            // aapt resource value: 2131493038
            public const int search_close_btn = 2131493038;
            
            // aapt resource value: 2131493034
            public const int search_edit_frame = 2131493034;
            
            // aapt resource value: 2131493040
            public const int search_go_btn = 2131493040;
            
            // aapt resource value: 2131493035
            public const int search_mag_icon = 2131493035;
            
            // aapt resource value: 2131493036
            public const int search_plate = 2131493036;
            
            // aapt resource value: 2131493037
            public const int search_src_text = 2131493037;
            
            // aapt resource value: 2131493041
            public const int search_voice_btn = 2131493041;
            
            // aapt resource value: 2131493042
            public const int select_dialog_listview = 2131493042;
            
            // aapt resource value: 2131492947
            public const int selected = 2131492947;
            
            // aapt resource value: 2131493076
            public const int separatorBack = 2131493076;
            
            // aapt resource value: 2131493073
            public const int separatorMenu = 2131493073;
            
            // aapt resource value: 2131493237
            public const int seperator = 2131493237;
            
            // aapt resource value: 2131493371
            public const int seperator1 = 2131493371;
            
            // aapt resource value: 2131493259
            public const int seperatorLeft = 2131493259;
            
            // aapt resource value: 2131493261
            public const int seperatorRight = 2131493261;
            
            // aapt resource value: 2131493389
            public const int serverIpEditText = 2131493389;
            
            // aapt resource value: 2131493390
            public const int serverSpinner = 2131493390;
            
            // aapt resource value: 2131493387
            public const int serverTextView = 2131493387;
            
            // aapt resource value: 2131493329
            public const int settingsButton = 2131493329;
            
            // aapt resource value: 2131493229
            public const int shareBtn = 2131493229;
            
            // aapt resource value: 2131493228
            public const int shareLayout = 2131493228;
            
            // aapt resource value: 2131493088
            public const int shoppingCartImageView = 2131493088;
            
            // aapt resource value: 2131493018
            public const int shortcut = 2131493018;
            
            // aapt resource value: 2131493355
            public const int showAgainLayout = 2131493355;
            
            // aapt resource value: 2131492910
            public const int showCustom = 2131492910;
            
            // aapt resource value: 2131492911
            public const int showHome = 2131492911;
            
            // aapt resource value: 2131492912
            public const int showTitle = 2131492912;
            
            // aapt resource value: 2131493361
            public const int signInButton = 2131493361;
            
            // aapt resource value: 2131493140
            public const int smallLabel = 2131493140;
            
            // aapt resource value: 2131492886
            public const int snackbar_action = 2131492886;
            
            // aapt resource value: 2131492887
            public const int snackbar_text = 2131492887;
            
            // aapt resource value: 2131492942
            public const int snap = 2131492942;
            
            // aapt resource value: 2131492943
            public const int snapMargins = 2131492943;
            
            // aapt resource value: 2131493002
            public const int spacer = 2131493002;
            
            // aapt resource value: 2131493128
            public const int spinnerListView = 2131493128;
            
            // aapt resource value: 2131493395
            public const int spinnerText = 2131493395;
            
            // aapt resource value: 2131493397
            public const int splashImageView = 2131493397;
            
            // aapt resource value: 2131492872
            public const int split_action_bar = 2131492872;
            
            // aapt resource value: 2131492973
            public const int spread = 2131492973;
            
            // aapt resource value: 2131492976
            public const int spread_inside = 2131492976;
            
            // aapt resource value: 2131492917
            public const int src_atop = 2131492917;
            
            // aapt resource value: 2131492918
            public const int src_in = 2131492918;
            
            // aapt resource value: 2131492919
            public const int src_over = 2131492919;
            
            // aapt resource value: 2131492981
            public const int standard = 2131492981;
            
            // aapt resource value: 2131492954
            public const int start = 2131492954;
            
            // aapt resource value: 2131493114
            public const int statusButton = 2131493114;
            
            // aapt resource value: 2131493049
            public const int statusView = 2131493049;
            
            // aapt resource value: 2131493292
            public const int status_bar_latest_event_content = 2131493292;
            
            // aapt resource value: 2131493239
            public const int stdTv = 2131493239;
            
            // aapt resource value: 2131493102
            public const int storeNameRelativeLayout = 2131493102;
            
            // aapt resource value: 2131493081
            public const int storeNameTextView = 2131493081;
            
            // aapt resource value: 2131493078
            public const int storeSelectionRecyclerView = 2131493078;
            
            // aapt resource value: 2131492959
            public const int stretch = 2131492959;
            
            // aapt resource value: 2131493199
            public const int subRootLayout = 2131493199;
            
            // aapt resource value: 2131493019
            public const int submenuarrow = 2131493019;
            
            // aapt resource value: 2131493374
            public const int submitBtn = 2131493374;
            
            // aapt resource value: 2131493039
            public const int submit_area = 2131493039;
            
            // aapt resource value: 2131493169
            public const int subtitleTextView = 2131493169;
            
            // aapt resource value: 2131493198
            public const int superRelativeLayout = 2131493198;
            
            // aapt resource value: 2131493234
            public const int switchInvoice = 2131493234;
            
            // aapt resource value: 2131493417
            public const int systemVerifyTextView = 2131493417;
            
            // aapt resource value: 2131492907
            public const int tabMode = 2131492907;
            
            // aapt resource value: 2131492894
            public const int tag_transition_group = 2131492894;
            
            // aapt resource value: 2131492895
            public const int tag_unhandled_key_event_manager = 2131492895;
            
            // aapt resource value: 2131492896
            public const int tag_unhandled_key_listeners = 2131492896;
            
            // aapt resource value: 2131493254
            public const int tagsLayout = 2131493254;
            
            // aapt resource value: 2131492897
            public const int text = 2131492897;
            
            // aapt resource value: 2131492898
            public const int text2 = 2131492898;
            
            // aapt resource value: 2131493008
            public const int textSpacerNoButtons = 2131493008;
            
            // aapt resource value: 2131493007
            public const int textSpacerNoTitle = 2131493007;
            
            // aapt resource value: 2131492958
            public const int textStart = 2131492958;
            
            // aapt resource value: 2131493063
            public const int textView1 = 2131493063;
            
            // aapt resource value: 2131493190
            public const int textView2 = 2131493190;
            
            // aapt resource value: 2131493191
            public const int textView3 = 2131493191;
            
            // aapt resource value: 2131493265
            public const int textViewStatus = 2131493265;
            
            // aapt resource value: 2131493151
            public const int text_input_password_toggle = 2131493151;
            
            // aapt resource value: 2131492888
            public const int textinput_counter = 2131492888;
            
            // aapt resource value: 2131492889
            public const int textinput_error = 2131492889;
            
            // aapt resource value: 2131492890
            public const int textinput_helper_text = 2131492890;
            
            // aapt resource value: 2131493298
            public const int time = 2131493298;
            
            // aapt resource value: 2131492899
            public const int title = 2131492899;
            
            // aapt resource value: 2131493015
            public const int titleDividerNoCustom = 2131493015;
            
            // aapt resource value: 2131493174
            public const int titleLayout = 2131493174;
            
            // aapt resource value: 2131493176
            public const int titleText = 2131493176;
            
            // aapt resource value: 2131493084
            public const int titleTextView = 2131493084;
            
            // aapt resource value: 2131493013
            public const int title_template = 2131493013;
            
            // aapt resource value: 2131493328
            public const int toggleButton1 = 2131493328;
            
            // aapt resource value: 2131492937
            public const int top = 2131492937;
            
            // aapt resource value: 2131493059
            public const int topLayout = 2131493059;
            
            // aapt resource value: 2131493012
            public const int topPanel = 2131493012;
            
            // aapt resource value: 2131493366
            public const int totalAmountTextView = 2131493366;
            
            // aapt resource value: 2131493399
            public const int totalLayout = 2131493399;
            
            // aapt resource value: 2131493091
            public const int totalPriceTextView = 2131493091;
            
            // aapt resource value: 2131493364
            public const int totalRelativeLayout = 2131493364;
            
            // aapt resource value: 2131493365
            public const int totalTextView = 2131493365;
            
            // aapt resource value: 2131493400
            public const int totalVatExcludedTextView = 2131493400;
            
            // aapt resource value: 2131493362
            public const int totalVatIncludedTextView = 2131493362;
            
            // aapt resource value: 2131493144
            public const int touch_outside = 2131493144;
            
            // aapt resource value: 2131493313
            public const int transactionId = 2131493313;
            
            // aapt resource value: 2131493308
            public const int transactionSuccess = 2131493308;
            
            // aapt resource value: 2131493312
            public const int transactionText = 2131493312;
            
            // aapt resource value: 2131493164
            public const int transactionValidation = 2131493164;
            
            // aapt resource value: 2131492879
            public const int transition_current_scene = 2131492879;
            
            // aapt resource value: 2131492880
            public const int transition_layout_save = 2131492880;
            
            // aapt resource value: 2131492881
            public const int transition_position = 2131492881;
            
            // aapt resource value: 2131492882
            public const int transition_scene_layoutid_cache = 2131492882;
            
            // aapt resource value: 2131492883
            public const int transition_transform = 2131492883;
            
            // aapt resource value: 2131493163
            public const int trxLayout = 2131493163;
            
            // aapt resource value: 2131493180
            public const int tryAgain = 2131493180;
            
            // aapt resource value: 2131493381
            public const int tvCartCounter = 2131493381;
            
            // aapt resource value: 2131493204
            public const int tvItemName = 2131493204;
            
            // aapt resource value: 2131493247
            public const int tvItemPrice = 2131493247;
            
            // aapt resource value: 2131493250
            public const int tvItemPrice2 = 2131493250;
            
            // aapt resource value: 2131493205
            public const int tvItemQuantity = 2131493205;
            
            // aapt resource value: 2131493249
            public const int tvPricePerUnit = 2131493249;
            
            // aapt resource value: 2131493236
            public const int tvQuantity = 2131493236;
            
            // aapt resource value: 2131493246
            public const int tvQuantity2 = 2131493246;
            
            // aapt resource value: 2131492920
            public const int uniform = 2131492920;
            
            // aapt resource value: 2131493096
            public const int unitPriceTextView = 2131493096;
            
            // aapt resource value: 2131493095
            public const int unitTextView = 2131493095;
            
            // aapt resource value: 2131492948
            public const int unlabeled = 2131492948;
            
            // aapt resource value: 2131492873
            public const int up = 2131492873;
            
            // aapt resource value: 2131493154
            public const int updatingTotalsTextView = 2131493154;
            
            // aapt resource value: 2131493376
            public const int useDifferentCardBtn = 2131493376;
            
            // aapt resource value: 2131493375
            public const int useDifferentCardRelativeLayout = 2131493375;
            
            // aapt resource value: 2131492913
            public const int useLogo = 2131492913;
            
            // aapt resource value: 2131493051
            public const int validatedImageView = 2131493051;
            
            // aapt resource value: 2131493156
            public const int vatExcluded = 2131493156;
            
            // aapt resource value: 2131493155
            public const int vatIncluded = 2131493155;
            
            // aapt resource value: 2131493416
            public const int verifyImageView = 2131493416;
            
            // aapt resource value: 2131493270
            public const int versionTextView = 2131493270;
            
            // aapt resource value: 2131493350
            public const int verticalSeparetor = 2131493350;
            
            // aapt resource value: 2131493211
            public const int viewHistoricalTransactionBtn = 2131493211;
            
            // aapt resource value: 2131492891
            public const int view_offset_helper = 2131492891;
            
            // aapt resource value: 2131493406
            public const int visaButton = 2131493406;
            
            // aapt resource value: 2131493422
            public const int visible = 2131493422;
            
            // aapt resource value: 2131493238
            public const int vscTv = 2131493238;
            
            // aapt resource value: 2131493090
            public const int walletImageView = 2131493090;
            
            // aapt resource value: 2131493279
            public const int webView = 2131493279;
            
            // aapt resource value: 2131492935
            public const int withText = 2131492935;
            
            // aapt resource value: 2131492974
            public const int wrap = 2131492974;
            
            // aapt resource value: 2131492921
            public const int wrap_content = 2131492921;
            
            /// <summary>
            /// Runs at most once, before the first use of a non-const member. Reading a const field
            /// never triggers it, because C# copies const values into the reading code at compile
            /// time.
            /// </summary>
            static Id() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so no instance is ever made; Id only groups the constants.
            /// </summary>
            private Id() {
            }
        }
        
        public partial class Integer {
            
            // aapt resource value: 2131361793
            public const int abc_config_activityDefaultDur = 2131361793;
            
            // aapt resource value: 2131361794
            public const int abc_config_activityShortDur = 2131361794;
            
            // aapt resource value: 2131361798
            public const int app_bar_elevation_anim_duration = 2131361798;
            
            // aapt resource value: 2131361799
            public const int bottom_sheet_slide_duration = 2131361799;
            
            // aapt resource value: 2131361795
            public const int cancel_button_image_alpha = 2131361795;
            
            // aapt resource value: 2131361796
            public const int config_tooltipAnimTime = 2131361796;
            
            // aapt resource value: 2131361797
            public const int design_snackbar_text_max_lines = 2131361797;
            
            // aapt resource value: 2131361800
            public const int design_tab_indicator_anim_duration_ms = 2131361800;
            
            // aapt resource value: 2131361792
            public const int google_play_services_version = 2131361792;
            
            // aapt resource value: 2131361801
            public const int hide_password_duration = 2131361801;
            
            // aapt resource value: 2131361802
            public const int mtrl_btn_anim_delay_ms = 2131361802;
            
            // aapt resource value: 2131361803
            public const int mtrl_btn_anim_duration_ms = 2131361803;
            
            // aapt resource value: 2131361804
            public const int mtrl_chip_anim_duration = 2131361804;
            
            // aapt resource value: 2131361805
            public const int mtrl_tab_indicator_anim_duration_ms = 2131361805;
            
            // aapt resource value: 2131361806
            public const int show_password_duration = 2131361806;
            
            // aapt resource value: 2131361807
            public const int status_bar_notification_info_maxnum = 2131361807;
            
            /// <summary>
            /// Same pattern as Id: const reads are inlined and do not run this constructor.
            /// </summary>
            static Integer() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// No instances; the class only holds constants.
            /// </summary>
            private Integer() {
            }
        }
        
        public partial class Interpolator {
            
            // aapt resource value: 2131165184
            public const int mtrl_fast_out_linear_in = 2131165184;
            
            // aapt resource value: 2131165185
            public const int mtrl_fast_out_slow_in = 2131165185;
            
            // aapt resource value: 2131165186
            public const int mtrl_linear = 2131165186;
            
            // aapt resource value: 2131165187
            public const int mtrl_linear_out_slow_in = 2131165187;
            
            /// <summary>
            /// Same pattern as Id and Integer.
            /// </summary>
            static Interpolator() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Interpolator() {
            }
        }

        // view ids the code uses that the generated list lacks; values are new
        public partial class Id
        {
            /// <summary>
            /// Id is partial, so these constants join the same type as the list above. The compiler
            /// rejects a name declared twice across the parts, but not a repeated value. Values run
            /// by one from 2131886080 to 2131886093. 2131886080 is Style.StatusBarThemed
            /// (2131820544) + 65536, so this block starts one 65536 step past the style id. Nothing
            /// checks these values against any other list. Two names with one value would find the
            /// same view, so a new id takes the next unused value, 2131886094.
            /// </summary>
            public const int BagsDoneButton = 2131886080;
            public const int BagsLinearLayout = 2131886081;
            public const int BagsListView = 2131886082;
            public const int RelativeVerifyingCartLayout = 2131886083;
            public const int btnBarcode = 2131886084;
            public const int btnClose = 2131886085;
            public const int forgotPasswordTextView = 2131886086;
            public const int hiddenDialogET = 2131886087;
            public const int loadingQrIv = 2131886088;
            public const int orderIdTv = 2131886089;
            public const int scanBoxWebView = 2131886090;
            /// <summary>
            /// From here on the entries break alphabetical order. New ids are appended with the
            /// next value rather than inserted, so no existing value moves. Const values are copied
            /// into every assembly that reads them, so changing one means rebuilding all of those.
            /// </summary>
            public const int manualBarcodeButton = 2131886091;
            public const int multiItemButton = 2131886092;
            /// <summary>
            /// This is the last entry of the block. The next free value is 2131886094, and the
            /// block below starts at 2131886600, which leaves room for 506 more ids here.
            /// </summary>
            public const int payInAppButton = 2131886093;
        }

        // the sampling kiosk's screens (GarnonoWeight/Box/BoxItem/Settings views) and the strings they show
        public partial class Id
        {
            /// <summary>
            /// This second block starts 520 above the first (2131886600 - 2131886080). weightButton
            /// to boxWeightButton take 2131886600 to 2131886606, and 2131886607 to 2131886609 stay
            /// unused. The keypad starts at 2131886610.
            /// </summary>
            public const int weightButton = 2131886600;
            public const int lastWeightTextView = 2131886601;
            public const int itemWeightTextView = 2131886602;
            public const int addSampleButton = 2131886603;
            public const int manualWeightButton = 2131886604;
            public const int deleteLastButton = 2131886605;
            public const int boxWeightButton = 2131886606;
            /// <summary>
            /// The digit keys are contiguous and in order, so keyN is key0 + N. For example, key7 =
            /// 2131886610 + 7 = 2131886617. Code that picks a key by adding a digit to key0 depends
            /// on this, so none of key0 to key9 may be renumbered on its own.
            /// </summary>
            public const int key0 = 2131886610;
            public const int key1 = 2131886611;
            public const int key2 = 2131886612;
            public const int key3 = 2131886613;
            public const int key4 = 2131886614;
            public const int key5 = 2131886615;
            public const int key6 = 2131886616;
            public const int key7 = 2131886617;
            public const int key8 = 2131886618;
            public const int key9 = 2131886619;
            /// <summary>
            /// keyC sits right after key9 (2131886619 + 1) and outside the digit run, so adding it
            /// left key0 + N intact.
            /// </summary>
            public const int keyC = 2131886620;
        }
    }
}
#pragma warning restore 1591
