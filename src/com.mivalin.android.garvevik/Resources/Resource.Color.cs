#pragma warning disable 1591

namespace com.mivalin.android.garvevik {
    
    
    /// <summary>
    ///  Resource class, containing the Color class. 
    /// </summary>
    public partial class Resource {
        
        /// <summary>
        ///  Colors 
        /// </summary>
        public class Color {
            
            // aapt resource value: 2131624097
            public const int AdminDashboardActiveOrdersTextColor = 2131624097;
            
            // aapt resource value: 2131624098
            public const int AdminDashboardNoActiveOrdersTextColor = 2131624098;
            
            // aapt resource value: 2131624188
            public const int FailedVlidationIndication = 2131624188;
            
            // aapt resource value: 2131624189
            public const int FailedVlidationIndicationBorder = 2131624189;
            
            // aapt resource value: 2131624197
            public const int GrayedOut = 2131624197;
            
            // aapt resource value: 2131624190
            public const int OrderActiveIndication = 2131624190;
            
            // aapt resource value: 2131624191
            public const int OrderActiveIndicationBorder = 2131624191;
            
            // aapt resource value: 2131624195
            public const int OrderFinishedIndication = 2131624195;
            
            // aapt resource value: 2131624196
            public const int OrderFinishedIndicationBorder = 2131624196;
            
            // aapt resource value: 2131624193
            public const int OrderPaidIndication = 2131624193;
            
            // aapt resource value: 2131624194
            public const int OrderPaidIndicationBorder = 2131624194;
            
            // aapt resource value: 2131624192
            public const int OrderValidatedIndication = 2131624192;
            
            // aapt resource value: 2131624153
            public const int PayButtonBgColor = 2131624153;
            
            // aapt resource value: 2131624186
            public const int PendingAprrovalIndication = 2131624186;
            
            // aapt resource value: 2131624187
            public const int PendingAprrovalIndicationBorder = 2131624187;
            
            // aapt resource value: 2131624102
            public const int SearchStoreBackground = 2131624102;
            
            // aapt resource value: 2131624128
            public const int TextDarkBlue = 2131624128;
            
            // aapt resource value: 2131624172
            public const int UserDialogErrorColor = 2131624172;
            
            // aapt resource value: 2131624171
            public const int UserDialogInfoColor = 2131624171;
            
            // aapt resource value: 2131624173
            public const int UserDialogOkCancelColor = 2131624173;
            
            // aapt resource value: 2131624170
            public const int UserDialogWarningColor = 2131624170;
            
            // aapt resource value: 2131624200
            public const int abc_background_cache_hint_selector_material_dark = 2131624200;
            
            // aapt resource value: 2131624201
            public const int abc_background_cache_hint_selector_material_light = 2131624201;
            
            // aapt resource value: 2131624202
            public const int abc_btn_colored_borderless_text_material = 2131624202;
            
            // aapt resource value: 2131624203
            public const int abc_btn_colored_text_material = 2131624203;
            
            // aapt resource value: 2131624204
            public const int abc_color_highlight_material = 2131624204;
            
            // aapt resource value: 2131624205
            public const int abc_hint_foreground_material_dark = 2131624205;
            
            // aapt resource value: 2131624206
            public const int abc_hint_foreground_material_light = 2131624206;

            // aapt resource value: 2131623940
            public const int abc_input_method_navigation_guard = 2131623940;

            // aapt resource value: 2131624207
            public const int abc_primary_text_disable_only_material_dark = 2131624207;
            
            // aapt resource value: 2131624208
            public const int abc_primary_text_disable_only_material_light = 2131624208;
            
            // aapt resource value: 2131624209
            public const int abc_primary_text_material_dark = 2131624209;
            
            // aapt resource value: 2131624210
            public const int abc_primary_text_material_light = 2131624210;
            
            // aapt resource value: 2131624211
            public const int abc_search_url_text = 2131624211;

            // aapt resource value: 2131623941
            public const int abc_search_url_text_normal = 2131623941;

            // aapt resource value: 2131623942
            public const int abc_search_url_text_pressed = 2131623942;

            // aapt resource value: 2131623943
            public const int abc_search_url_text_selected = 2131623943;

            // aapt resource value: 2131624212
            public const int abc_secondary_text_material_dark = 2131624212;
            
            // aapt resource value: 2131624213
            public const int abc_secondary_text_material_light = 2131624213;
            
            // aapt resource value: 2131624214
            public const int abc_tint_btn_checkable = 2131624214;
            
            // aapt resource value: 2131624215
            public const int abc_tint_default = 2131624215;
            
            // aapt resource value: 2131624216
            public const int abc_tint_edittext = 2131624216;
            
            // aapt resource value: 2131624217
            public const int abc_tint_seek_thumb = 2131624217;
            
            // aapt resource value: 2131624218
            public const int abc_tint_spinner = 2131624218;
            
            // aapt resource value: 2131624219
            public const int abc_tint_switch_track = 2131624219;

            // aapt resource value: 2131623944
            public const int accent_material_dark = 2131623944;

            // aapt resource value: 2131623945
            public const int accent_material_light = 2131623945;
            
            // aapt resource value: 2131624100
            public const int activeOrdersBackground = 2131624100;
            
            // aapt resource value: 2131624025
            public const int adminDashboardTitle = 2131624025;
            
            // aapt resource value: 2131624146
            public const int animationLine = 2131624146;
            
            // aapt resource value: 2131624178
            public const int backToItemList = 2131624178;
            
            // aapt resource value: 2131624082
            public const int backToListBackground = 2131624082;
            
            // aapt resource value: 2131624118
            public const int backToPaymentOptionBackground = 2131624118;

            // aapt resource value: 2131623946
            public const int background_floating_material_dark = 2131623946;

            // aapt resource value: 2131623947
            public const int background_floating_material_light = 2131623947;

            // aapt resource value: 2131623948
            public const int background_material_dark = 2131623948;

            // aapt resource value: 2131623949
            public const int background_material_light = 2131623949;
            
            // aapt resource value: 2131624169
            public const int basketCalculationProgressTint = 2131624169;
            
            // aapt resource value: 2131624040
            public const int black1 = 2131624040;
            
            // aapt resource value: 2131624041
            public const int black2 = 2131624041;
            
            // aapt resource value: 2131624042
            public const int black3 = 2131624042;
            
            // aapt resource value: 2131624043
            public const int black4 = 2131624043;
            
            // aapt resource value: 2131624044
            public const int black5 = 2131624044;
            
            // aapt resource value: 2131624045
            public const int black6 = 2131624045;
            
            // aapt resource value: 2131624046
            public const int black7 = 2131624046;
            
            // aapt resource value: 2131624034
            public const int blue1 = 2131624034;
            
            // aapt resource value: 2131624035
            public const int blue2 = 2131624035;
            
            // aapt resource value: 2131624036
            public const int blue3 = 2131624036;
            
            // aapt resource value: 2131624037
            public const int blue4 = 2131624037;
            
            // aapt resource value: 2131624038
            public const int blue5 = 2131624038;
            
            // aapt resource value: 2131624039
            public const int blue6 = 2131624039;

            // aapt resource value: 2131623950
            public const int bright_foreground_disabled_material_dark = 2131623950;

            // aapt resource value: 2131623951
            public const int bright_foreground_disabled_material_light = 2131623951;

            // aapt resource value: 2131623952
            public const int bright_foreground_inverse_material_dark = 2131623952;

            // aapt resource value: 2131623953
            public const int bright_foreground_inverse_material_light = 2131623953;

            // aapt resource value: 2131623954
            public const int bright_foreground_material_dark = 2131623954;

            // aapt resource value: 2131623955
            public const int bright_foreground_material_light = 2131623955;

            // aapt resource value: 2131623956
            public const int button_material_dark = 2131623956;

            // aapt resource value: 2131623957
            public const int button_material_light = 2131623957;
            
            // aapt resource value: 2131624121
            public const int cardDetails = 2131624121;

            // aapt resource value: 2131623936
            public const int cardview_dark_background = 2131623936;

            // aapt resource value: 2131623937
            public const int cardview_light_background = 2131623937;

            // aapt resource value: 2131623938
            public const int cardview_shadow_end_color = 2131623938;

            // aapt resource value: 2131623939
            public const int cardview_shadow_start_color = 2131623939;
            
            // aapt resource value: 2131624147
            public const int cartCounter = 2131624147;
            
            // aapt resource value: 2131624084
            public const int deleteItemButtonGradientEnd = 2131624084;
            
            // aapt resource value: 2131624083
            public const int deleteItemButtonGradientStart = 2131624083;
            
            // aapt resource value: 2131624001
            public const int design_bottom_navigation_shadow_color = 2131624001;
            
            // aapt resource value: 2131624002
            public const int design_default_color_primary = 2131624002;
            
            // aapt resource value: 2131624003
            public const int design_default_color_primary_dark = 2131624003;
            
            // aapt resource value: 2131624220
            public const int design_error = 2131624220;
            
            // aapt resource value: 2131624004
            public const int design_fab_shadow_end_color = 2131624004;
            
            // aapt resource value: 2131624005
            public const int design_fab_shadow_mid_color = 2131624005;
            
            // aapt resource value: 2131624006
            public const int design_fab_shadow_start_color = 2131624006;
            
            // aapt resource value: 2131624007
            public const int design_fab_stroke_end_inner_color = 2131624007;
            
            // aapt resource value: 2131624008
            public const int design_fab_stroke_end_outer_color = 2131624008;
            
            // aapt resource value: 2131624009
            public const int design_fab_stroke_top_inner_color = 2131624009;
            
            // aapt resource value: 2131624010
            public const int design_fab_stroke_top_outer_color = 2131624010;
            
            // aapt resource value: 2131624011
            public const int design_snackbar_background_color = 2131624011;
            
            // aapt resource value: 2131624221
            public const int design_tint_password_toggle = 2131624221;
            
            // aapt resource value: 2131624113
            public const int detailsText = 2131624113;

            // aapt resource value: 2131623958
            public const int dim_foreground_disabled_material_dark = 2131623958;

            // aapt resource value: 2131623959
            public const int dim_foreground_disabled_material_light = 2131623959;

            // aapt resource value: 2131623960
            public const int dim_foreground_material_dark = 2131623960;

            // aapt resource value: 2131623961
            public const int dim_foreground_material_light = 2131623961;
            
            // aapt resource value: 2131624166
            public const int errorItemListCloseTextColor = 2131624166;
            
            // aapt resource value: 2131624165
            public const int errorOfflineListOkButton = 2131624165;
            
            // aapt resource value: 2131624154
            public const int errorSubtitlesColor = 2131624154;
            
            // aapt resource value: 2131624116
            public const int errorText = 2131624116;

            // aapt resource value: 2131623962
            public const int error_color_material_dark = 2131623962;

            // aapt resource value: 2131623963
            public const int error_color_material_light = 2131623963;
            
            // aapt resource value: 2131624133
            public const int eulaCancelBtn = 2131624133;
            
            // aapt resource value: 2131624136
            public const int eulaCancelBtnText = 2131624136;
            
            // aapt resource value: 2131624134
            public const int eulaCloseBtn = 2131624134;
            
            // aapt resource value: 2131624137
            public const int eulaCloseBtnText = 2131624137;
            
            // aapt resource value: 2131624131
            public const int eulaConfirmBtn = 2131624131;
            
            // aapt resource value: 2131624132
            public const int eulaConfirmBtnText = 2131624132;
            
            // aapt resource value: 2131624179
            public const int eulaLayoutBackground = 2131624179;
            
            // aapt resource value: 2131624130
            public const int eulaTextColor = 2131624130;
            
            // aapt resource value: 2131624135
            public const int eulaTitleBackground = 2131624135;
            
            // aapt resource value: 2131624057
            public const int ewpsAddRemoveItemBackground = 2131624057;
            
            // aapt resource value: 2131624058
            public const int ewpsAddRemoveItemText = 2131624058;
            
            // aapt resource value: 2131624059
            public const int ewpsListTitleBackground = 2131624059;
            
            // aapt resource value: 2131624055
            public const int ewpsSecondaryTitleBackground = 2131624055;
            
            // aapt resource value: 2131624056
            public const int ewpsSecondaryTitleText = 2131624056;
            
            // aapt resource value: 2131624054
            public const int ewpsTitleBackground = 2131624054;
            
            // aapt resource value: 2131624125
            public const int finishBtn = 2131624125;

            // aapt resource value: 2131623964
            public const int foreground_material_dark = 2131623964;

            // aapt resource value: 2131623965
            public const int foreground_material_light = 2131623965;
            
            // aapt resource value: 2131624029
            public const int green1 = 2131624029;
            
            // aapt resource value: 2131624030
            public const int green2 = 2131624030;
            
            // aapt resource value: 2131624031
            public const int green3 = 2131624031;
            
            // aapt resource value: 2131624032
            public const int green4 = 2131624032;
            
            // aapt resource value: 2131624033
            public const int green5 = 2131624033;
            
            // aapt resource value: 2131624127
            public const int guessedLine = 2131624127;

            // aapt resource value: 2131623966
            public const int highlighted_text_material_dark = 2131623966;

            // aapt resource value: 2131623967
            public const int highlighted_text_material_light = 2131623967;
            
            // aapt resource value: 2131624119
            public const int hint = 2131624119;
            
            // aapt resource value: 2131624158
            public const int historicalTransactionAmount = 2131624158;
            
            // aapt resource value: 2131624159
            public const int historicalTransactionDate = 2131624159;
            
            // aapt resource value: 2131624160
            public const int historicalTransactionId = 2131624160;
            
            // aapt resource value: 2131624144
            public const int interventionApproveBtn = 2131624144;
            
            // aapt resource value: 2131624069
            public const int interventionBackground = 2131624069;
            
            // aapt resource value: 2131624145
            public const int interventionCloseBtn = 2131624145;
            
            // aapt resource value: 2131624067
            public const int interventionHeader = 2131624067;
            
            // aapt resource value: 2131624070
            public const int interventionItemBackground = 2131624070;
            
            // aapt resource value: 2131624071
            public const int interventionSeperator = 2131624071;
            
            // aapt resource value: 2131624072
            public const int interventionText = 2131624072;
            
            // aapt resource value: 2131624068
            public const int interventionTotal = 2131624068;
            
            // aapt resource value: 2131624164
            public const int itemLine = 2131624164;
            
            // aapt resource value: 2131624103
            public const int itemListViewAdminSeperator = 2131624103;
            
            // aapt resource value: 2131624053
            public const int itemPromoIndicator = 2131624053;
            
            // aapt resource value: 2131624052
            public const int itemtotalbackground = 2131624052;
            
            // aapt resource value: 2131624051
            public const int mainBlack = 2131624051;
            
            // aapt resource value: 2131624022
            public const int mainColor = 2131624022;
            
            // aapt resource value: 2131624079
            public const int mainNavBackground = 2131624079;
            
            // aapt resource value: 2131624142
            public const int mainNavEula = 2131624142;
            
            // aapt resource value: 2131624141
            public const int mainNavHistory = 2131624141;
            
            // aapt resource value: 2131624138
            public const int mainNavItems = 2131624138;
            
            // aapt resource value: 2131624081
            public const int mainNavItemsCountColor = 2131624081;
            
            // aapt resource value: 2131624139
            public const int mainNavLocalization = 2131624139;
            
            // aapt resource value: 2131624076
            public const int mainNavResetBtnBackground = 2131624076;
            
            // aapt resource value: 2131624077
            public const int mainNavResetBtnText = 2131624077;
            
            // aapt resource value: 2131624140
            public const int mainNavScanCart = 2131624140;
            
            // aapt resource value: 2131624078
            public const int mainNavSeperator = 2131624078;
            
            // aapt resource value: 2131624080
            public const int mainNavTransactionColor = 2131624080;
            
            // aapt resource value: 2131624143
            public const int mainNavTransactionNum = 2131624143;
            
            // aapt resource value: 2131624075
            public const int mainTextSystemValidating = 2131624075;
            
            // aapt resource value: 2131624168
            public const int manualBarcodeButtonColor = 2131624168;

            // aapt resource value: 2131623968
            public const int material_blue_grey_800 = 2131623968;

            // aapt resource value: 2131623969
            public const int material_blue_grey_900 = 2131623969;

            // aapt resource value: 2131623970
            public const int material_blue_grey_950 = 2131623970;

            // aapt resource value: 2131623971
            public const int material_deep_teal_200 = 2131623971;

            // aapt resource value: 2131623972
            public const int material_deep_teal_500 = 2131623972;

            // aapt resource value: 2131623973
            public const int material_grey_100 = 2131623973;

            // aapt resource value: 2131623974
            public const int material_grey_300 = 2131623974;

            // aapt resource value: 2131623975
            public const int material_grey_50 = 2131623975;

            // aapt resource value: 2131623976
            public const int material_grey_600 = 2131623976;

            // aapt resource value: 2131623977
            public const int material_grey_800 = 2131623977;

            // aapt resource value: 2131623978
            public const int material_grey_850 = 2131623978;

            // aapt resource value: 2131623979
            public const int material_grey_900 = 2131623979;
            
            // aapt resource value: 2131624185
            public const int menuDetailsInterventionsColor = 2131624185;
            
            // aapt resource value: 2131624184
            public const int menuDetailsTasksColor = 2131624184;
            
            // aapt resource value: 2131624181
            public const int menuTitleBackground = 2131624181;
            
            // aapt resource value: 2131624180
            public const int menuTitleColor = 2131624180;
            
            // aapt resource value: 2131624222
            public const int mtrl_bottom_nav_colored_item_tint = 2131624222;
            
            // aapt resource value: 2131624223
            public const int mtrl_bottom_nav_item_tint = 2131624223;
            
            // aapt resource value: 2131624012
            public const int mtrl_btn_bg_color_disabled = 2131624012;
            
            // aapt resource value: 2131624224
            public const int mtrl_btn_bg_color_selector = 2131624224;
            
            // aapt resource value: 2131624225
            public const int mtrl_btn_ripple_color = 2131624225;
            
            // aapt resource value: 2131624226
            public const int mtrl_btn_stroke_color_selector = 2131624226;
            
            // aapt resource value: 2131624227
            public const int mtrl_btn_text_btn_ripple_color = 2131624227;
            
            // aapt resource value: 2131624013
            public const int mtrl_btn_text_color_disabled = 2131624013;
            
            // aapt resource value: 2131624228
            public const int mtrl_btn_text_color_selector = 2131624228;
            
            // aapt resource value: 2131624014
            public const int mtrl_btn_transparent_bg_color = 2131624014;
            
            // aapt resource value: 2131624229
            public const int mtrl_chip_background_color = 2131624229;
            
            // aapt resource value: 2131624230
            public const int mtrl_chip_close_icon_tint = 2131624230;
            
            // aapt resource value: 2131624231
            public const int mtrl_chip_ripple_color = 2131624231;
            
            // aapt resource value: 2131624232
            public const int mtrl_chip_text_color = 2131624232;
            
            // aapt resource value: 2131624233
            public const int mtrl_fab_ripple_color = 2131624233;
            
            // aapt resource value: 2131624015
            public const int mtrl_scrim_color = 2131624015;
            
            // aapt resource value: 2131624234
            public const int mtrl_tabs_colored_ripple_color = 2131624234;
            
            // aapt resource value: 2131624235
            public const int mtrl_tabs_icon_color_selector = 2131624235;
            
            // aapt resource value: 2131624236
            public const int mtrl_tabs_icon_color_selector_colored = 2131624236;
            
            // aapt resource value: 2131624237
            public const int mtrl_tabs_legacy_text_color_selector = 2131624237;
            
            // aapt resource value: 2131624238
            public const int mtrl_tabs_ripple_color = 2131624238;
            
            // aapt resource value: 2131624239
            public const int mtrl_text_btn_text_color_selector = 2131624239;
            
            // aapt resource value: 2131624016
            public const int mtrl_textinput_default_box_stroke_color = 2131624016;
            
            // aapt resource value: 2131624017
            public const int mtrl_textinput_disabled_color = 2131624017;
            
            // aapt resource value: 2131624018
            public const int mtrl_textinput_filled_box_default_background_color = 2131624018;
            
            // aapt resource value: 2131624019
            public const int mtrl_textinput_hovered_box_stroke_color = 2131624019;
            
            // aapt resource value: 2131624182
            public const int multipleCartDone = 2131624182;

            // aapt resource value: 2131624000
            public const int notification_material_background_media_default_color = 2131624000;

            // aapt resource value: 2131624020
            public const int notification_action_color_filter = 2131624020;

            // aapt resource value: 2131624021
            public const int notification_icon_bg_color = 2131624021;
            
            // aapt resource value: 2131624086
            public const int operatorMenuBackground = 2131624086;
            
            // aapt resource value: 2131624085
            public const int operatorMenuButtonsBackground = 2131624085;
            
            // aapt resource value: 2131624096
            public const int operatorMenuButtonsBorder = 2131624096;
            
            // aapt resource value: 2131624095
            public const int operatorMenuButtonsText = 2131624095;
            
            // aapt resource value: 2131624094
            public const int operatorOrderDetailsText = 2131624094;
            
            // aapt resource value: 2131624093
            public const int operatorOrderDetailsTextBackground = 2131624093;
            
            // aapt resource value: 2131624090
            public const int operatorSmartBoxRebootButtonBackground = 2131624090;
            
            // aapt resource value: 2131624087
            public const int operatorSmartBoxResetButtonBackground = 2131624087;
            
            // aapt resource value: 2131624088
            public const int operatorSmartBoxWeightButtonBackground = 2131624088;
            
            // aapt resource value: 2131624089
            public const int operatorSmartBoxWeightButtonColor = 2131624089;
            
            // aapt resource value: 2131624092
            public const int operatorSmartBoxWeightTextColor = 2131624092;
            
            // aapt resource value: 2131624091
            public const int operatorSmartWaverRebbotButtonBackground = 2131624091;
            
            // aapt resource value: 2131624126
            public const int oppsTitleText = 2131624126;
            
            // aapt resource value: 2131624177
            public const int orderNumber = 2131624177;
            
            // aapt resource value: 2131624152
            public const int payButtonTextColor = 2131624152;
            
            // aapt resource value: 2131624151
            public const int paymentAmount = 2131624151;
            
            // aapt resource value: 2131624157
            public const int paymentSeperator = 2131624157;
            
            // aapt resource value: 2131624150
            public const int paymentTotal = 2131624150;
            
            // aapt resource value: 2131624120
            public const int personalDetails = 2131624120;
            
            // aapt resource value: 2131624199
            public const int posPaymentVColor = 2131624199;
            
            // aapt resource value: 2131624063
            public const int pospaymentButtonBackground = 2131624063;
            
            // aapt resource value: 2131624064
            public const int pospaymentButtonColor = 2131624064;
            
            // aapt resource value: 2131624066
            public const int pospaymentHelpColor = 2131624066;
            
            // aapt resource value: 2131624060
            public const int pospaymentMainTitleText = 2131624060;
            
            // aapt resource value: 2131624062
            public const int pospaymentOrderNumberText = 2131624062;
            
            // aapt resource value: 2131624065
            public const int pospaymentQRColor = 2131624065;
            
            // aapt resource value: 2131624061
            public const int pospaymentSecondaryTitleText = 2131624061;

            // aapt resource value: 2131623980
            public const int primary_dark_material_dark = 2131623980;

            // aapt resource value: 2131623981
            public const int primary_dark_material_light = 2131623981;

            // aapt resource value: 2131623982
            public const int primary_material_dark = 2131623982;

            // aapt resource value: 2131623983
            public const int primary_material_light = 2131623983;

            // aapt resource value: 2131623984
            public const int primary_text_default_material_dark = 2131623984;

            // aapt resource value: 2131623985
            public const int primary_text_default_material_light = 2131623985;

            // aapt resource value: 2131623986
            public const int primary_text_disabled_material_dark = 2131623986;

            // aapt resource value: 2131623987
            public const int primary_text_disabled_material_light = 2131623987;
            
            // aapt resource value: 2131624129
            public const int quantity = 2131624129;
            
            // aapt resource value: 2131624105
            public const int rateAppSeparator = 2131624105;
            
            // aapt resource value: 2131624148
            public const int rateBtnBackground = 2131624148;
            
            // aapt resource value: 2131624149
            public const int rateBtnText = 2131624149;
            
            // aapt resource value: 2131624106
            public const int rateButton = 2131624106;
            
            // aapt resource value: 2131624111
            public const int rateNeverAskAgain = 2131624111;
            
            // aapt resource value: 2131624110
            public const int rateNotNow = 2131624110;
            
            // aapt resource value: 2131624108
            public const int rateStarEmpty = 2131624108;
            
            // aapt resource value: 2131624107
            public const int rateStarFill = 2131624107;
            
            // aapt resource value: 2131624104
            public const int rateTitle = 2131624104;
            
            // aapt resource value: 2131624109
            public const int rateUserText = 2131624109;

            // aapt resource value: 2131623988
            public const int ripple_material_dark = 2131623988;

            // aapt resource value: 2131623989
            public const int ripple_material_light = 2131623989;
            
            // aapt resource value: 2131624122
            public const int saveCardDetails = 2131624122;
            
            // aapt resource value: 2131624124
            public const int saveCreditDetailsButton = 2131624124;
            
            // aapt resource value: 2131624123
            public const int saveCreditDetailsText = 2131624123;
            
            // aapt resource value: 2131624049
            public const int saved = 2131624049;
            
            // aapt resource value: 2131624198
            public const int scanAnimationColor = 2131624198;
            
            // aapt resource value: 2131624074
            public const int scanBoxQRText = 2131624074;
            
            // aapt resource value: 2131624073
            public const int scanCartQRText = 2131624073;
            
            // aapt resource value: 2131624099
            public const int scanItemText = 2131624099;
            
            // aapt resource value: 2131624101
            public const int searchTransactionText = 2131624101;
            
            // aapt resource value: 2131624023
            public const int secondaryColor = 2131624023;

            // aapt resource value: 2131623990
            public const int secondary_text_default_material_dark = 2131623990;

            // aapt resource value: 2131623991
            public const int secondary_text_default_material_light = 2131623991;

            // aapt resource value: 2131623992
            public const int secondary_text_disabled_material_dark = 2131623992;

            // aapt resource value: 2131623993
            public const int secondary_text_disabled_material_light = 2131623993;
            
            // aapt resource value: 2131624048
            public const int seperator = 2131624048;
            
            // aapt resource value: 2131624163
            public const int spinnerText = 2131624163;
            
            // aapt resource value: 2131624183
            public const int splashVersionColor = 2131624183;

            // aapt resource value: 2131623994
            public const int switch_thumb_disabled_material_dark = 2131623994;

            // aapt resource value: 2131623995
            public const int switch_thumb_disabled_material_light = 2131623995;

            // aapt resource value: 2131624240
            public const int switch_thumb_material_dark = 2131624240;

            // aapt resource value: 2131624241
            public const int switch_thumb_material_light = 2131624241;

            // aapt resource value: 2131623996
            public const int switch_thumb_normal_material_dark = 2131623996;

            // aapt resource value: 2131623997
            public const int switch_thumb_normal_material_light = 2131623997;
            
            // aapt resource value: 2131624162
            public const int tagtext = 2131624162;
            
            // aapt resource value: 2131624026
            public const int teal = 2131624026;
            
            // aapt resource value: 2131624027
            public const int tealdark = 2131624027;
            
            // aapt resource value: 2131624175
            public const int textColor = 2131624175;
            
            // aapt resource value: 2131624176
            public const int textColor2 = 2131624176;
            
            // aapt resource value: 2131624028
            public const int text_shadow = 2131624028;

            // aapt resource value: 2131623998
            public const int tooltip_background_dark = 2131623998;

            // aapt resource value: 2131623999
            public const int tooltip_background_light = 2131623999;
            
            // aapt resource value: 2131624047
            public const int topnav = 2131624047;
            
            // aapt resource value: 2131624167
            public const int topnavNumItemsText = 2131624167;
            
            // aapt resource value: 2131624050
            public const int total = 2131624050;
            
            // aapt resource value: 2131624117
            public const int transactionFailed = 2131624117;
            
            // aapt resource value: 2131624115
            public const int transactionId = 2131624115;
            
            // aapt resource value: 2131624114
            public const int transactionSuccess = 2131624114;
            
            // aapt resource value: 2131624112
            public const int userDetailsDescription = 2131624112;
            
            // aapt resource value: 2131624174
            public const int version = 2131624174;
            
            // aapt resource value: 2131624155
            public const int viewHistoricalTransactionBackground = 2131624155;
            
            // aapt resource value: 2131624161
            public const int viewHistoricalTransactionBtn = 2131624161;
            
            // aapt resource value: 2131624156
            public const int viewHistoricalTransactionTextColor = 2131624156;
            
            // aapt resource value: 2131624024
            public const int white = 2131624024;
            
            /// <summary>
            /// Runs once, the first time the runtime initializes this type, and asks the Android
            /// runtime to bring resource identifiers up to date before they are used. Reading one
            /// of the const fields above does not run it: C# copies a const value into the calling
            /// code when that code is compiled, so reading it never touches this type at run time.
            /// These constants therefore keep whatever values were written here, whether or not
            /// this constructor has run. Only a non-const static member or a reflection-based type
            /// initialization triggers the call. If the call throws, the type initialization fails.
            /// Later attempts to use the type's non-const members then fail as well; const reads
            /// still work because they never reach the type.
            /// </summary>
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Declared private so that no code outside this class can create an instance. Without
            /// it, C# would add a public parameterless constructor. The class holds only constants
            /// and a static constructor, so an instance would carry no state and serve no purpose.
            /// Nested types inside this class keep access to it.
            /// </summary>
            private Color() {
            }
        }
    }
}
#pragma warning restore 1591
