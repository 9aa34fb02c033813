#pragma warning disable 1591

namespace com.cynotec.OBDNow {
	
	
	/// <summary>
	///  Resource wrapper class
	/// </summary>
	public partial class Resource {
		
		public partial class Layout {
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_menu_item_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_mode_bar = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_close_item_material = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_activity_chooser_view = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_title_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_cascading_menu_item_layout = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int abc_dialog_title_material = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int abc_expanded_menu_layout = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int abc_list_menu_item_icon = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int abc_list_menu_item_layout = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int abc_list_menu_item_radio = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int abc_popup_menu_item_layout = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int abc_screen_content_include = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int abc_screen_simple = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int abc_screen_toolbar = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int abc_search_view = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int abc_select_dialog_material = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int abc_tooltip = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int about = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int activity_preference = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int activity_webview = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int BadShutdown = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int BankSensorSpinnerHolder = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int BluetoothLeNotSupported = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int browser_actions_context_menu_page = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int browser_actions_context_menu_row = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int ClearDTCs = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int ClearedDTCs = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int Connecting = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int Connection = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int ConnectionFailureBT = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int ConnectionFailureWifi = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int ConnectionNew = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int ConnectionSummary = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int ConnectionSummaryItem = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int ContinuousMonitoring = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int Crash = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int Dashboard = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int design_bottom_navigation_item = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int design_bottom_sheet_dialog = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int design_layout_snackbar = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int design_layout_snackbar_include = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int design_layout_tab_icon = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int design_layout_tab_text = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int design_menu_item_action_area = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int design_navigation_item = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int design_navigation_item_header = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int design_navigation_item_separator = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int design_navigation_item_subheader = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int design_navigation_menu = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int design_navigation_menu_item = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int design_text_input_password_icon = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int DiagnosticFileSelectionActivity = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int dialog_preference_list = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int DtcInfo = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int EcuSpinnerHolder = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int EmailNew1 = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int emailSent = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int EvaluationExpired = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int expand_button = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int FileItem = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int FileSelection = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int FreezeFramePidItem = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int fuelGaugesExplanation = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int FullScreenGauge_Activity = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int gaugebackground_preference_list = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int gauges2 = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int gauges2_wide = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int gauges4 = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int gauges4_wide = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int gauges5_constraint = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int gauges5_constraint_wide = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int gauges6 = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int gauges6_wide = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int gaugesExplantion = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int googleSignIn = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int incorrectWifiDeviceSetup = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int InternetRequired = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int LicenseDeclined = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int LicenseEvaluation = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int LicenseEvaluationActivity = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int ListItemMultiChoice = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int ListItemSingleChoice = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int Main = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int MaintenanceFileItem = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int MaintenanceFileSelection = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int mapCalculationSettings = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int Monitor = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int MonitorItem = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int MonitorPager = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int MonitorStatusItem = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int mtrl_layout_snackbar = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int mtrl_layout_snackbar_include = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int NavigationDrawerHeader = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int NavigationDrawerItem = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int NonContinuousMonitoring = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int notification_action = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int notification_action_tombstone = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int notification_media_action = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int notification_media_cancel_action = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int notification_template_big_media = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int notification_template_big_media_custom = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int notification_template_big_media_narrow = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int notification_template_big_media_narrow_custom = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int notification_template_custom_big = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int notification_template_icon_group = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int notification_template_lines_media = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int notification_template_media = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int notification_template_media_custom = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int notification_template_part_chronometer = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int notification_template_part_time = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int O2SensorItem = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int O2SensorItemSummary = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int OBDResponseItem = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int OnBoardMonitoring = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int OnBoardMonitoringCan = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int OnBoardMonitoringCanItem = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int OnBoardMonitoringCanItemSummary = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int OnBoardMonitoringItem = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int OnBoardMonitoringItemSummary = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int oxy_PidItem = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int OxyPlot = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int OxyPlot_Activity = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int oxyplot_pid_selection = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int PermissionsActivity = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int PidItem = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int Playback = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int Playback_Wide = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int PlaybackActivity = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int preference = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int preference_category = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int preference_category_material = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int preference_dialog_edittext = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int preference_dropdown = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int preference_dropdown_material = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int preference_information = 2130968721;
			
			// aapt resource value: 0x7f040092
			public const int preference_information_material = 2130968722;
			
			// aapt resource value: 0x7f040093
			public const int preference_list_fragment = 2130968723;
			
			// aapt resource value: 0x7f040094
			public const int preference_material = 2130968724;
			
			// aapt resource value: 0x7f040095
			public const int preference_recyclerview = 2130968725;
			
			// aapt resource value: 0x7f040096
			public const int preference_widget_checkbox = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int preference_widget_seekbar = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int preference_widget_seekbar_material = 2130968728;
			
			// aapt resource value: 0x7f040099
			public const int preference_widget_switch = 2130968729;
			
			// aapt resource value: 0x7f04009a
			public const int preference_widget_switch_compat = 2130968730;
			
			// aapt resource value: 0x7f04009b
			public const int PrivacyPolicy = 2130968731;
			
			// aapt resource value: 0x7f04009c
			public const int ProtocolFailure = 2130968732;
			
			// aapt resource value: 0x7f04009d
			public const int PurchasedSubscriptionItem = 2130968733;
			
			// aapt resource value: 0x7f04009e
			public const int PurchaseSubscription = 2130968734;
			
			// aapt resource value: 0x7f04009f
			public const int PurchaseSubscriptionActivity = 2130968735;
			
			// aapt resource value: 0x7f0400a0
			public const int RateOBDNow = 2130968736;
			
			// aapt resource value: 0x7f0400a1
			public const int read_vehicle_pids = 2130968737;
			
			// aapt resource value: 0x7f0400a2
			public const int read_vehicle_pids_alternate = 2130968738;
			
			// aapt resource value: 0x7f0400a3
			public const int read_vehicle_pids_wide = 2130968739;
			
			// aapt resource value: 0x7f0400a4
			public const int ReadDiagnosticTroubleCodes = 2130968740;
			
			// aapt resource value: 0x7f0400a5
			public const int ReadFreezeFrameData = 2130968741;
			
			// aapt resource value: 0x7f0400a6
			public const int ReadO2Sensors = 2130968742;
			
			// aapt resource value: 0x7f0400a7
			public const int ReadPermanentDiagnosticTroubleCodes = 2130968743;
			
			// aapt resource value: 0x7f0400a8
			public const int ReadVehicleInfo = 2130968744;
			
			// aapt resource value: 0x7f0400a9
			public const int RestartRequired = 2130968745;
			
			// aapt resource value: 0x7f0400aa
			public const int revisionHistory = 2130968746;
			
			// aapt resource value: 0x7f0400ab
			public const int select_dialog_item_material = 2130968747;
			
			// aapt resource value: 0x7f0400ac
			public const int select_dialog_multichoice_material = 2130968748;
			
			// aapt resource value: 0x7f0400ad
			public const int select_dialog_singlechoice_material = 2130968749;
			
			// aapt resource value: 0x7f0400ae
			public const int selected_pid_item = 2130968750;
			
			// aapt resource value: 0x7f0400af
			public const int selected_pid_item_alternate = 2130968751;
			
			// aapt resource value: 0x7f0400b0
			public const int selected_pid_item_wide = 2130968752;
			
			// aapt resource value: 0x7f0400b1
			public const int SimpleSpinnerDropDownItem = 2130968753;
			
			// aapt resource value: 0x7f0400b2
			public const int SimpleSpinnerItem = 2130968754;
			
			// aapt resource value: 0x7f0400b3
			public const int SingleFuelGauge = 2130968755;
			
			// aapt resource value: 0x7f0400b4
			public const int SingleGauge = 2130968756;
			
			// aapt resource value: 0x7f0400b5
			public const int SubscriptionActive = 2130968757;
			
			// aapt resource value: 0x7f0400b6
			public const int SubscriptionAvailable = 2130968758;
			
			// aapt resource value: 0x7f0400b7
			public const int subscriptionExpired = 2130968759;
			
			// aapt resource value: 0x7f0400b8
			public const int subscriptionItem = 2130968760;
			
			// aapt resource value: 0x7f0400b9
			public const int subscriptionRenewalFailed = 2130968761;
			
			// aapt resource value: 0x7f0400ba
			public const int SuccessfulConnection = 2130968762;
			
			// aapt resource value: 0x7f0400bb
			public const int support_simple_spinner_dropdown_item = 2130968763;
			
			// aapt resource value: 0x7f0400bc
			public const int SupportedPids = 2130968764;
			
			// aapt resource value: 0x7f0400bd
			public const int toolbar = 2130968765;
			
			// aapt resource value: 0x7f0400be
			public const int unverifiedEmail = 2130968766;
			
			// aapt resource value: 0x7f0400bf
			public const int VehicleInfo = 2130968767;
			
			// aapt resource value: 0x7f0400c0
			public const int verificationFailed = 2130968768;
			
			// aapt resource value: 0x7f0400c1
			public const int verifiedEmail = 2130968769;
			
			// aapt resource value: 0x7f0400c2
			public const int wifiSettings = 2130968770;
			
			// aapt resource value: 0x7f0400c3
			public const int wrongFuelCalcMethod = 2130968771;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f110000
			public const int MenuConnection = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int MenuDashboard = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int MenuEmail = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int MenuFileMaintenance = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int MenuMain = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int MenuOxyPlot = 2131820549;
			
			// aapt resource value: 0x7f110006
			public const int MenuOxyPlotMulti = 2131820550;
			
			// aapt resource value: 0x7f110007
			public const int MenuPlayback = 2131820551;
			
			// aapt resource value: 0x7f110008
			public const int MenuRead = 2131820552;
			
			// aapt resource value: 0x7f110009
			public const int MenuReadDtcs = 2131820553;
			
			// aapt resource value: 0x7f11000a
			public const int MenuReadVehiclePids = 2131820554;
			
			// aapt resource value: 0x7f11000b
			public const int MenuSupportedPids = 2131820555;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int ic_launcher_obd = 2130903040;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f090000
			public const int DTCGeneric = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int obd = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int OBDNowUserGuide = 2131296258;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0a003d
			public const int ApplicationName = 2131361853;
			
			// aapt resource value: 0x7f0a005c
			public const int BluetoothIsEnabled = 2131361884;
			
			// aapt resource value: 0x7f0a005d
			public const int BluetoothNotEnabled = 2131361885;
			
			// aapt resource value: 0x7f0a00a2
			public const int ConnectedToAClone = 2131361954;
			
			// aapt resource value: 0x7f0a003e
			public const int ConnectionDescription = 2131361854;
			
			// aapt resource value: 0x7f0a005a
			public const int ConnectionSummaryDescription = 2131361882;
			
			// aapt resource value: 0x7f0a00a3
			public const int ELM327Clones = 2131361955;
			
			// aapt resource value: 0x7f0a00b1
			public const int GoogleServerFault = 2131361969;
			
			// aapt resource value: 0x7f0a003c
			public const int Hello = 2131361852;
			
			// aapt resource value: 0x7f0a00a4
			public const int IPAddressandPortNumber = 2131361956;
			
			// aapt resource value: 0x7f0a009e
			public const int MinimumAndroidVersion = 2131361950;
			
			// aapt resource value: 0x7f0a009f
			public const int MustbeFromGooglePlay = 2131361951;
			
			// aapt resource value: 0x7f0a00a1
			public const int OnlySupportsELM327v13 = 2131361953;
			
			// aapt resource value: 0x7f0a0056
			public const int PidDescriptionHeader = 2131361878;
			
			// aapt resource value: 0x7f0a0055
			public const int PidIdHeader = 2131361877;
			
			// aapt resource value: 0x7f0a00b8
			public const int RestartRequired = 2131361976;
			
			// aapt resource value: 0x7f0a00b7
			public const int RestartRequiredExplanation = 2131361975;
			
			// aapt resource value: 0x7f0a005b
			public const int SupportedPids = 2131361883;
			
			// aapt resource value: 0x7f0a00a0
			public const int YouNeedToConnectFirst = 2131361952;
			
			// aapt resource value: 0x7f0a0006
			public const int abc_action_bar_home_description = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int abc_action_bar_up_description = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int abc_action_menu_overflow_description = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int abc_action_mode_done = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int abc_activity_chooser_view_see_all = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int abc_activitychooserview_choose_application = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int abc_capital_off = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int abc_capital_on = 2131361805;
			
			// aapt resource value: 0x7f0a0022
			public const int abc_font_family_body_1_material = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int abc_font_family_body_2_material = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int abc_font_family_button_material = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int abc_font_family_caption_material = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int abc_font_family_display_1_material = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int abc_font_family_display_2_material = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int abc_font_family_display_3_material = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int abc_font_family_display_4_material = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int abc_font_family_headline_material = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int abc_font_family_menu_material = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int abc_font_family_subhead_material = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int abc_font_family_title_material = 2131361837;
			
			// aapt resource value: 0x7f0a000e
			public const int abc_menu_alt_shortcut_label = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int abc_menu_ctrl_shortcut_label = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int abc_menu_delete_shortcut_label = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int abc_menu_enter_shortcut_label = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int abc_menu_function_shortcut_label = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int abc_menu_meta_shortcut_label = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int abc_menu_shift_shortcut_label = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int abc_menu_space_shortcut_label = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int abc_menu_sym_shortcut_label = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int abc_prepend_shortcut_label = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int abc_search_hint = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int abc_searchview_description_clear = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int abc_searchview_description_query = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int abc_searchview_description_search = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int abc_searchview_description_submit = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int abc_searchview_description_voice = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int abc_shareactionprovider_share_with = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int abc_shareactionprovider_share_with_application = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int abc_toolbar_collapse_description = 2131361824;
			
			// aapt resource value: 0x7f0a005e
			public const int about_dialog = 2131361886;
			
			// aapt resource value: 0x7f0a0062
			public const int about_dialog_android_version = 2131361890;
			
			// aapt resource value: 0x7f0a0064
			public const int about_dialog_company = 2131361892;
			
			// aapt resource value: 0x7f0a0065
			public const int about_dialog_company_name = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int about_dialog_copyright = 2131361894;
			
			// aapt resource value: 0x7f0a0067
			public const int about_dialog_copyright_details = 2131361895;
			
			// aapt resource value: 0x7f0a005f
			public const int about_dialog_product = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int about_dialog_product_name = 2131361888;
			
			// aapt resource value: 0x7f0a006a
			public const int about_dialog_subscription = 2131361898;
			
			// aapt resource value: 0x7f0a0068
			public const int about_dialog_support = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int about_dialog_support_details = 2131361897;
			
			// aapt resource value: 0x7f0a0063
			public const int about_dialog_targetVersion = 2131361891;
			
			// aapt resource value: 0x7f0a0061
			public const int about_dialog_version = 2131361889;
			
			// aapt resource value: 0x7f0a0046
			public const int action_about = 2131361862;
			
			// aapt resource value: 0x7f0a0059
			public const int action_choosePids = 2131361881;
			
			// aapt resource value: 0x7f0a0085
			public const int action_clearDtcs = 2131361925;
			
			// aapt resource value: 0x7f0a004d
			public const int action_connect = 2131361869;
			
			// aapt resource value: 0x7f0a0057
			public const int action_delete_files = 2131361879;
			
			// aapt resource value: 0x7f0a0053
			public const int action_deselect_all = 2131361875;
			
			// aapt resource value: 0x7f0a004e
			public const int action_disconnect = 2131361870;
			
			// aapt resource value: 0x7f0a0045
			public const int action_email = 2131361861;
			
			// aapt resource value: 0x7f0a0043
			public const int action_help = 2131361859;
			
			// aapt resource value: 0x7f0a0084
			public const int action_home = 2131361924;
			
			// aapt resource value: 0x7f0a0047
			public const int action_license = 2131361863;
			
			// aapt resource value: 0x7f0a0044
			public const int action_logFilesMaintenance = 2131361860;
			
			// aapt resource value: 0x7f0a004c
			public const int action_privacy = 2131361868;
			
			// aapt resource value: 0x7f0a0048
			public const int action_purchase = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int action_purchaseCheck = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int action_rateObdNow = 2131361866;
			
			// aapt resource value: 0x7f0a0050
			public const int action_read = 2131361872;
			
			// aapt resource value: 0x7f0a0054
			public const int action_reselect_all = 2131361876;
			
			// aapt resource value: 0x7f0a004b
			public const int action_revisionhistory = 2131361867;
			
			// aapt resource value: 0x7f0a0052
			public const int action_select_all = 2131361874;
			
			// aapt resource value: 0x7f0a007d
			public const int action_send_now = 2131361917;
			
			// aapt resource value: 0x7f0a0042
			public const int action_settings = 2131361858;
			
			// aapt resource value: 0x7f0a0058
			public const int action_showMarkers = 2131361880;
			
			// aapt resource value: 0x7f0a0051
			public const int action_stop_read = 2131361873;
			
			// aapt resource value: 0x7f0a00dc
			public const int alreadyConnected = 2131362012;
			
			// aapt resource value: 0x7f0a002e
			public const int appbar_scrolling_view_behavior = 2131361838;
			
			// aapt resource value: 0x7f0a007f
			public const int attach_file = 2131361919;
			
			// aapt resource value: 0x7f0a00c8
			public const int badShutdown_Explanation = 2131361992;
			
			// aapt resource value: 0x7f0a00c7
			public const int badShutdown_Heading = 2131361991;
			
			// aapt resource value: 0x7f0a00e5
			public const int bluetoothCategoryTitle = 2131362021;
			
			// aapt resource value: 0x7f0a00d5
			public const int bluetoothConnectionHasBeenClosed = 2131362005;
			
			// aapt resource value: 0x7f0a00d4
			public const int bluetoothLeConnectionHasBeenClosed = 2131362004;
			
			// aapt resource value: 0x7f0a006f
			public const int bluetoothLe_NotSupported = 2131361903;
			
			// aapt resource value: 0x7f0a0070
			public const int bluetoothLe_NotSupported_message = 2131361904;
			
			// aapt resource value: 0x7f0a0108
			public const int bluetoothRadio = 2131362056;
			
			// aapt resource value: 0x7f0a010a
			public const int bluetoothRadioOffWhileWifi = 2131362058;
			
			// aapt resource value: 0x7f0a0109
			public const int bluetoothRadioTurnOff = 2131362057;
			
			// aapt resource value: 0x7f0a00e8
			public const int bluetoothSPPDevices = 2131362024;
			
			// aapt resource value: 0x7f0a00d9
			public const int bluetoothScantoolNotChosen = 2131362009;
			
			// aapt resource value: 0x7f0a0114
			public const int bluetooth_Le_summary = 2131362068;
			
			// aapt resource value: 0x7f0a00e6
			public const int bluetooth_device = 2131362022;
			
			// aapt resource value: 0x7f0a00e7
			public const int bluetooth_summary = 2131362023;
			
			// aapt resource value: 0x7f0a002f
			public const int bottom_sheet_behavior = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int character_counter_content_description = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int character_counter_pattern = 2131361841;
			
			// aapt resource value: 0x7f0a0088
			public const int clearDtcs_cancel = 2131361928;
			
			// aapt resource value: 0x7f0a0086
			public const int clearDtcs_dialog = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int clearDtcs_proceed = 2131361927;
			
			// aapt resource value: 0x7f0a0089
			public const int clearEcu = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int clearedDTCsExplanation = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int clearedDTCsTitle = 2131361931;
			
			// aapt resource value: 0x7f0a00e9
			public const int communicationTypeTitle = 2131362025;
			
			// aapt resource value: 0x7f0a006b
			public const int connectionFailure_dialog = 2131361899;
			
			// aapt resource value: 0x7f0a006d
			public const int connection_failure_address = 2131361901;
			
			// aapt resource value: 0x7f0a006c
			public const int connection_failure_device = 2131361900;
			
			// aapt resource value: 0x7f0a006e
			public const int connection_failure_message = 2131361902;
			
			// aapt resource value: 0x7f0a0071
			public const int connection_failure_message1 = 2131361905;
			
			// aapt resource value: 0x7f0a0072
			public const int connection_failure_message_wifi = 2131361906;
			
			// aapt resource value: 0x7f0a0118
			public const int continuousReadFormatDialogTitle = 2131362072;
			
			// aapt resource value: 0x7f0a0119
			public const int continuousReadFormatSummary = 2131362073;
			
			// aapt resource value: 0x7f0a0117
			public const int continuousReadFormatTitle = 2131362071;
			
			// aapt resource value: 0x7f0a011a
			public const int continuousReadFormatValue = 2131362074;
			
			// aapt resource value: 0x7f0a0101
			public const int displayDigitalValueSummary = 2131362049;
			
			// aapt resource value: 0x7f0a0100
			public const int displayDigitalValueTitle = 2131362048;
			
			// aapt resource value: 0x7f0a007c
			public const int dontShowAgain = 2131361916;
			
			// aapt resource value: 0x7f0a00ed
			public const int elm327CategoryTitle = 2131362029;
			
			// aapt resource value: 0x7f0a00f0
			public const int elm327DialogTitle = 2131362032;
			
			// aapt resource value: 0x7f0a00ef
			public const int elm327Summary = 2131362031;
			
			// aapt resource value: 0x7f0a00ee
			public const int elm327Timeout = 2131362030;
			
			// aapt resource value: 0x7f0a0107
			public const int elmPromptSummary = 2131362055;
			
			// aapt resource value: 0x7f0a0106
			public const int elmPromptTitle = 2131362054;
			
			// aapt resource value: 0x7f0a008f
			public const int elmTimeoutExplanation = 2131361935;
			
			// aapt resource value: 0x7f0a0081
			public const int emailFrom = 2131361921;
			
			// aapt resource value: 0x7f0a0083
			public const int emailMessage = 2131361923;
			
			// aapt resource value: 0x7f0a0096
			public const int emailSent = 2131361942;
			
			// aapt resource value: 0x7f0a0095
			public const int emailSentExplantion = 2131361941;
			
			// aapt resource value: 0x7f0a0082
			public const int emailSubject = 2131361922;
			
			// aapt resource value: 0x7f0a0080
			public const int emailTo = 2131361920;
			
			// aapt resource value: 0x7f0a007e
			public const int email_cancel = 2131361918;
			
			// aapt resource value: 0x7f0a00ac
			public const int engineCapacityandVolumetricEfficiency = 2131361964;
			
			// aapt resource value: 0x7f0a00ad
			public const int engineCapacityandVolumetricEfficiencySummary = 2131361965;
			
			// aapt resource value: 0x7f0a00ae
			public const int engineSettingsDialogTitle = 2131361966;
			
			// aapt resource value: 0x7f0a00af
			public const int engineSettingsExplanation = 2131361967;
			
			// aapt resource value: 0x7f0a00aa
			public const int engine_capacity_hint = 2131361962;
			
			// aapt resource value: 0x7f0a004f
			public const int enter_command = 2131361871;
			
			// aapt resource value: 0x7f0a0097
			public const int evaluationExpired = 2131361943;
			
			// aapt resource value: 0x7f0a0098
			public const int evaluationExpired_dialog = 2131361944;
			
			// aapt resource value: 0x7f0a00df
			public const int exit_doubleTap = 2131362015;
			
			// aapt resource value: 0x7f0a00e0
			public const int exit_doubleTapSummary = 2131362016;
			
			// aapt resource value: 0x7f0a0002
			public const int expand_button_title = 2131361794;
			
			// aapt resource value: 0x7f0a0032
			public const int fab_transformation_scrim_behavior = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int fab_transformation_sheet_behavior = 2131361843;
			
			// aapt resource value: 0x7f0a0104
			public const int fuelConsumptionMethodsListPreferenceDialogTitle = 2131362052;
			
			// aapt resource value: 0x7f0a0105
			public const int fuelConsumptionMethodsListPreferenceSummary = 2131362053;
			
			// aapt resource value: 0x7f0a0103
			public const int fuelConsumptionMethodsListPreferenceTitle = 2131362051;
			
			// aapt resource value: 0x7f0a0102
			public const int fuelGaugesCategoryTitle = 2131362050;
			
			// aapt resource value: 0x7f0a00d2
			public const int fuelgaugesExplanation_message = 2131362002;
			
			// aapt resource value: 0x7f0a00f9
			public const int gaugeAnimationSpeedListPreferenceDialogTitle = 2131362041;
			
			// aapt resource value: 0x7f0a00fa
			public const int gaugeAnimationSpeedListPreferenceSummary = 2131362042;
			
			// aapt resource value: 0x7f0a00f8
			public const int gaugeAnimationSpeedListPreferenceTitle = 2131362040;
			
			// aapt resource value: 0x7f0a00f6
			public const int gaugeDisplayNumberListPreferenceDialogTitle = 2131362038;
			
			// aapt resource value: 0x7f0a00f7
			public const int gaugeDisplayNumberListPreferenceSummary = 2131362039;
			
			// aapt resource value: 0x7f0a00f5
			public const int gaugeDisplayNumberListPreferenceTitle = 2131362037;
			
			// aapt resource value: 0x7f0a00f3
			public const int gaugeListPreferenceDialogTitle = 2131362035;
			
			// aapt resource value: 0x7f0a00f4
			public const int gaugeListPreferenceSummary = 2131362036;
			
			// aapt resource value: 0x7f0a00f2
			public const int gaugeListPreferenceTitle = 2131362034;
			
			// aapt resource value: 0x7f0a00f1
			public const int gaugesCategoryTitle = 2131362033;
			
			// aapt resource value: 0x7f0a00d0
			public const int gaugesExplanation_message = 2131362000;
			
			// aapt resource value: 0x7f0a00d1
			public const int gauges_title = 2131362001;
			
			// aapt resource value: 0x7f0a00de
			public const int generalCategoryTitle = 2131362014;
			
			// aapt resource value: 0x7f0a0094
			public const int googleSignInExplanation = 2131361940;
			
			// aapt resource value: 0x7f0a0034
			public const int hide_bottom_view_on_scroll_behavior = 2131361844;
			
			// aapt resource value: 0x7f0a00d8
			public const int incorrectWifiDeviceSetupExplantion = 2131362008;
			
			// aapt resource value: 0x7f0a00d7
			public const int incorrectWifiSetupTitle = 2131362007;
			
			// aapt resource value: 0x7f0a00bb
			public const int internetConnectionRequired = 2131361979;
			
			// aapt resource value: 0x7f0a00bc
			public const int internetRequiredExplanationEvaluation = 2131361980;
			
			// aapt resource value: 0x7f0a00bd
			public const int internetRequiredExplanationPurchase = 2131361981;
			
			// aapt resource value: 0x7f0a0077
			public const int intro = 2131361911;
			
			// aapt resource value: 0x7f0a00a8
			public const int ipAddress = 2131361960;
			
			// aapt resource value: 0x7f0a00ff
			public const int keepScreenOnSummary = 2131362047;
			
			// aapt resource value: 0x7f0a00fe
			public const int keepScreenOnTitle = 2131362046;
			
			// aapt resource value: 0x7f0a0000
			public const int library_name = 2131361792;
			
			// aapt resource value: 0x7f0a00ba
			public const int licenseDeclined = 2131361978;
			
			// aapt resource value: 0x7f0a00b9
			public const int licenseDeclinedExplantion = 2131361977;
			
			// aapt resource value: 0x7f0a0093
			public const int licenseExplanation = 2131361939;
			
			// aapt resource value: 0x7f0a0111
			public const int logUsageStats = 2131362065;
			
			// aapt resource value: 0x7f0a0112
			public const int logUsageStatsSummary = 2131362066;
			
			// aapt resource value: 0x7f0a0113
			public const int logUsageStatsTitle = 2131362067;
			
			// aapt resource value: 0x7f0a010b
			public const int loggingCategoryTitle = 2131362059;
			
			// aapt resource value: 0x7f0a010d
			public const int loggingSummary = 2131362061;
			
			// aapt resource value: 0x7f0a010c
			public const int loggingTitle = 2131362060;
			
			// aapt resource value: 0x7f0a0035
			public const int mtrl_chip_close_icon_content_description = 2131361845;
			
			// aapt resource value: 0x7f0a0040
			public const int navigation_drawer_close = 2131361856;
			
			// aapt resource value: 0x7f0a003f
			public const int navigation_drawer_open = 2131361855;
			
			// aapt resource value: 0x7f0a0115
			public const int noPairedDevices = 2131362069;
			
			// aapt resource value: 0x7f0a0116
			public const int noPairedLeDevices = 2131362070;
			
			// aapt resource value: 0x7f0a008e
			public const int o2ItemSummaryDialog = 2131361934;
			
			// aapt resource value: 0x7f0a010f
			public const int obdDataLoggingSummary = 2131362063;
			
			// aapt resource value: 0x7f0a010e
			public const int obdDataLoggingTitle = 2131362062;
			
			// aapt resource value: 0x7f0a008c
			public const int onBoardMonitoringCan_ItemSummary_Dialog = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int onBoardMonitoring_ItemSummary_Dialog = 2131361933;
			
			// aapt resource value: 0x7f0a0041
			public const int overflow = 2131361857;
			
			// aapt resource value: 0x7f0a00cc
			public const int oxyplot_multi_explanation = 2131361996;
			
			// aapt resource value: 0x7f0a00cf
			public const int oxyplot_pid_selector_heading = 2131361999;
			
			// aapt resource value: 0x7f0a0078
			public const int para1 = 2131361912;
			
			// aapt resource value: 0x7f0a0079
			public const int para2 = 2131361913;
			
			// aapt resource value: 0x7f0a007a
			public const int para3 = 2131361914;
			
			// aapt resource value: 0x7f0a007b
			public const int para4 = 2131361915;
			
			// aapt resource value: 0x7f0a0036
			public const int password_toggle_content_description = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int path_password_eye = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int path_password_eye_mask_strike_through = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int path_password_eye_mask_visible = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int path_password_strike_through = 2131361850;
			
			// aapt resource value: 0x7f0a009c
			public const int permissionContacts = 2131361948;
			
			// aapt resource value: 0x7f0a009b
			public const int permissionStorage = 2131361947;
			
			// aapt resource value: 0x7f0a009d
			public const int permissionStorageGoodbye = 2131361949;
			
			// aapt resource value: 0x7f0a00a9
			public const int portNumber = 2131361961;
			
			// aapt resource value: 0x7f0a00c6
			public const int privacyPolicy_Explanation = 2131361990;
			
			// aapt resource value: 0x7f0a00c5
			public const int privacyPolicy_Heading = 2131361989;
			
			// aapt resource value: 0x7f0a00b5
			public const int proceed_AddToSubscription = 2131361973;
			
			// aapt resource value: 0x7f0a00b6
			public const int proceed_Purchase = 2131361974;
			
			// aapt resource value: 0x7f0a0073
			public const int protocolDetectionFailure_dialog = 2131361907;
			
			// aapt resource value: 0x7f0a0074
			public const int protocolError = 2131361908;
			
			// aapt resource value: 0x7f0a0075
			public const int protocolExplanation = 2131361909;
			
			// aapt resource value: 0x7f0a00ca
			public const int rateOBDNow_Explanation = 2131361994;
			
			// aapt resource value: 0x7f0a00c9
			public const int rateOBDNow_Heading = 2131361993;
			
			// aapt resource value: 0x7f0a00cb
			public const int rateOBDNow_Later = 2131361995;
			
			// aapt resource value: 0x7f0a00dd
			public const int readingSupportedPidsAndOBDServices = 2131362013;
			
			// aapt resource value: 0x7f0a011b
			public const int revisionHistory_Explanation = 2131362075;
			
			// aapt resource value: 0x7f0a011c
			public const int revisionHistory_Heading = 2131362076;
			
			// aapt resource value: 0x7f0a00db
			public const int scantoolNotChosen = 2131362011;
			
			// aapt resource value: 0x7f0a00ea
			public const int scantoolType = 2131362026;
			
			// aapt resource value: 0x7f0a00ec
			public const int scantoolTypes = 2131362028;
			
			// aapt resource value: 0x7f0a0021
			public const int search_menu_title = 2131361825;
			
			// aapt resource value: 0x7f0a00cd
			public const int select_for_left_axis = 2131361997;
			
			// aapt resource value: 0x7f0a00ce
			public const int select_for_right_axis = 2131361998;
			
			// aapt resource value: 0x7f0a00eb
			public const int selectScantoolType = 2131362027;
			
			// aapt resource value: 0x7f0a00e3
			public const int showPidRate = 2131362019;
			
			// aapt resource value: 0x7f0a00e4
			public const int showPidRateSummary = 2131362020;
			
			// aapt resource value: 0x7f0a00e1
			public const int show_successful_connection_dialog = 2131362017;
			
			// aapt resource value: 0x7f0a00e2
			public const int show_successful_connection_dialog_Summary = 2131362018;
			
			// aapt resource value: 0x7f0a003b
			public const int status_bar_notification_info_overflow = 2131361851;
			
			// aapt resource value: 0x7f0a00c0
			public const int subscriptionActive = 2131361984;
			
			// aapt resource value: 0x7f0a00c1
			public const int subscriptionActiveExplantion = 2131361985;
			
			// aapt resource value: 0x7f0a00b3
			public const int subscriptionAvailable = 2131361971;
			
			// aapt resource value: 0x7f0a00b2
			public const int subscriptionAvailableExplantion = 2131361970;
			
			// aapt resource value: 0x7f0a00b4
			public const int subscriptionAvailablePurchaseExplanation = 2131361972;
			
			// aapt resource value: 0x7f0a009a
			public const int subscriptionExpired = 2131361946;
			
			// aapt resource value: 0x7f0a0099
			public const int subscriptionExpired_dialog = 2131361945;
			
			// aapt resource value: 0x7f0a00b0
			public const int subscriptionExplanation = 2131361968;
			
			// aapt resource value: 0x7f0a00c2
			public const int subscriptionRenewalFailed = 2131361986;
			
			// aapt resource value: 0x7f0a00c4
			public const int subscriptionRenewalFailedAdditionalInfo = 2131361988;
			
			// aapt resource value: 0x7f0a00c3
			public const int subscriptionRenewalFailedExplantion = 2131361987;
			
			// aapt resource value: 0x7f0a0076
			public const int successfulConnection_dialog = 2131361910;
			
			// aapt resource value: 0x7f0a0003
			public const int summary_collapsed_preference_list = 2131361795;
			
			// aapt resource value: 0x7f0a00fc
			public const int tachoGaugeOrientationListPreferenceDialogTitle = 2131362044;
			
			// aapt resource value: 0x7f0a00fd
			public const int tachoGaugeOrientationListPreferenceSummary = 2131362045;
			
			// aapt resource value: 0x7f0a00fb
			public const int tachoGaugeOrientationListPreferenceTitle = 2131362043;
			
			// aapt resource value: 0x7f0a0001
			public const int title_activity_webview = 2131361793;
			
			// aapt resource value: 0x7f0a0091
			public const int unverifiedEmail = 2131361937;
			
			// aapt resource value: 0x7f0a0090
			public const int unverifiedEmailExplanation = 2131361936;
			
			// aapt resource value: 0x7f0a0110
			public const int usageStatsCategoryTitle = 2131362064;
			
			// aapt resource value: 0x7f0a0004
			public const int v7_preference_off = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int v7_preference_on = 2131361797;
			
			// aapt resource value: 0x7f0a00be
			public const int verificationFailed = 2131361982;
			
			// aapt resource value: 0x7f0a00bf
			public const int verificationFailedExplantion = 2131361983;
			
			// aapt resource value: 0x7f0a0092
			public const int verifiedEmail = 2131361938;
			
			// aapt resource value: 0x7f0a00ab
			public const int volumetric_efficiency_hint = 2131361963;
			
			// aapt resource value: 0x7f0a00d6
			public const int wifiConnectionHasBeenClosed = 2131362006;
			
			// aapt resource value: 0x7f0a00a6
			public const int wifiDialogTitle = 2131361958;
			
			// aapt resource value: 0x7f0a00a7
			public const int wifiExplanation = 2131361959;
			
			// aapt resource value: 0x7f0a00da
			public const int wifiScantoolNotChosen = 2131362010;
			
			// aapt resource value: 0x7f0a00a5
			public const int wifiSummary = 2131361957;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
