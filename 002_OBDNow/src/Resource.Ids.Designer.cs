#pragma warning disable 1591

namespace com.cynotec.OBDNow {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int ALT = 2131492921;
			
			public const int CTRL = 2131492922;
			
			public const int DataHeader_TextView = 2131493269;
			
			public const int DescriptionHeader_TextView = 2131493268;
			
			public const int ECUHeader_TextView = 2131493267;
			
			public const int FUNCTION = 2131492923;
			
			public const int InfoTypeIdHeader_TextView = 2131493266;
			
			public const int META = 2131492924;
			
			public const int PidRateLayout = 2131493256;
			
			public const int SCROLLER_ID = 2131493272;
			
			public const int SHIFT = 2131492925;
			
			public const int SYM = 2131492926;
			
			public const int TextView_hexHeader = 2131493080;
			
			public const int action0 = 2131493187;
			
			public const int action_ShowMarkers = 2131493335;
			
			public const int action_TextView = 2131493123;
			
			public const int action_about = 2131493334;
			
			public const int action_attach = 2131493321;
			
			public const int action_bar = 2131493018;
			
			public const int action_bar_activity_content = 2131492865;
			
			public const int action_bar_container = 2131493017;
			
			public const int action_bar_root = 2131493013;
			
			public const int action_bar_spinner = 2131492866;
			
			public const int action_bar_subtitle = 2131492983;
			
			public const int action_bar_title = 2131492982;
			
			public const int action_cancel = 2131493319;
			
			public const int action_choosePids = 2131493336;
			
			public const int action_clearDtcs = 2131493340;
			
			public const int action_connect = 2131493316;
			
			public const int action_container = 2131493184;
			
			public const int action_context_bar = 2131493019;
			
			public const int action_delete = 2131493323;
			
			public const int action_disconnect = 2131493317;
			
			public const int action_divider = 2131493191;
			
			public const int action_email = 2131493327;
			
			public const int action_help = 2131493325;
			
			public const int action_image = 2131493185;
			
			public const int action_license = 2131493328;
			
			public const int action_logfiles = 2131493326;
			
			public const int action_menu_divider = 2131492867;
			
			public const int action_menu_presenter = 2131492868;
			
			public const int action_mode_bar = 2131493015;
			
			public const int action_mode_bar_stub = 2131493014;
			
			public const int action_mode_close_button = 2131492984;
			
			public const int action_privacy = 2131493331;
			
			public const int action_purchase = 2131493329;
			
			public const int action_purchaseCheck = 2131493330;
			
			public const int action_rate_obdNow = 2131493332;
			
			public const int action_read = 2131493318;
			
			public const int action_reselect_all = 2131493341;
			
			public const int action_revision_history = 2131493333;
			
			public const int action_select_all = 2131493322;
			
			public const int action_settings = 2131493324;
			
			public const int action_text = 2131493186;
			
			public const int actions = 2131493200;
			
			public const int activity_chooser_view_content = 2131492985;
			
			public const int @add = 2131492910;
			
			public const int alertTitle = 2131493004;
			
			public const int all = 2131492964;
			
			public const int always = 2131492927;
			
			public const int @async = 2131492978;
			
			public const int auto = 2131492941;
			
			public const int aveValue_TextView = 2131493282;
			
			public const int averageValue_TextView = 2131493237;
			
			public const int barrier = 2131492973;
			
			public const int beginning = 2131492918;
			
			public const int blocking = 2131492979;
			
			public const int bottom = 2131492932;
			
			public const int browser_actions_header_text = 2131493058;
			
			public const int browser_actions_menu_item_icon = 2131493060;
			
			public const int browser_actions_menu_item_text = 2131493061;
			
			public const int browser_actions_menu_items = 2131493059;
			
			public const int browser_actions_menu_view = 2131493057;
			
			public const int buttonCancel = 2131493145;
			
			public const int buttonPanel = 2131492991;
			
			public const int buttonProceed = 2131493150;
			
			public const int buttonSignIntoGoogle = 2131493144;
			
			public const int button_crashit = 2131493089;
			
			public const int cancel_action = 2131493188;
			
			public const int cardview = 2131493274;
			
			public const int center = 2131492940;
			
			public const int center_horizontal = 2131492945;
			
			public const int center_vertical = 2131492946;
			
			public const int chains = 2131492974;
			
			public const int checkBox_showAgain = 2131493056;
			
			public const int checkbox = 2131493011;
			
			public const int chronometer = 2131493196;
			
			public const int clip_horizontal = 2131492961;
			
			public const int clip_vertical = 2131492962;
			
			public const int collapseActionView = 2131492928;
			
			public const int completedHeader_TextView = 2131493087;
			
			public const int completed_TextView = 2131493171;
			
			public const int componentId_TextView = 2131493219;
			
			public const int container = 2131493093;
			
			public const int content = 2131493007;
			
			public const int contentPanel = 2131492994;
			
			public const int contentWrapper = 2131493114;
			
			public const int content_frame = 2131493158;
			
			public const int continuousMonitoringTestsHeader_TextView = 2131493085;
			
			public const int control = 2131493155;
			
			public const int coordinator = 2131493094;
			
			public const int custom = 2131493001;
			
			public const int customPanel = 2131493000;
			
			public const int dashboardPagerView = 2131493090;
			
			public const int data_TextView = 2131493304;
			
			public const int decor_content_parent = 2131493016;
			
			public const int default_activity_button = 2131492988;
			
			public const int description_TextView = 2131493083;
			
			public const int design_bottom_sheet = 2131493096;
			
			public const int design_menu_item_action_area = 2131493101;
			
			public const int design_menu_item_action_area_stub = 2131493100;
			
			public const int design_menu_item_text = 2131493099;
			
			public const int design_navigation_view = 2131493098;
			
			public const int diagnosticFileSelectionLayout = 2131493103;
			
			public const int dialogTitle = 2131493064;
			
			public const int dimensions = 2131492975;
			
			public const int direct = 2131492976;
			
			public const int disableHome = 2131492903;
			
			public const int drawer_itemName = 2131493182;
			
			public const int drawer_layout = 2131493156;
			
			public const int drawer_obdService = 2131493181;
			
			public const int drawer_title = 2131493179;
			
			public const int dtcCode_TextView = 2131493105;
			
			public const int dtcDescription_TextView = 2131493106;
			
			public const int dtcPendingHeader_TextView = 2131493260;
			
			public const int dtcPending_RecyclerView = 2131493261;
			
			public const int dtcPermanentHeader_TextView = 2131493264;
			
			public const int dtcPermanent_RecyclerView = 2131493265;
			
			public const int dtcStoredHeader_TextView = 2131493258;
			
			public const int dtcStored_RecyclerView = 2131493259;
			
			public const int ecu_TextView = 2131493303;
			
			public const int editTextEmailFrom = 2131493111;
			
			public const int editTextMessage = 2131493115;
			
			public const int editTextSubject = 2131493113;
			
			public const int edit_query = 2131493020;
			
			public const int edittext_command_to_send = 2131493068;
			
			public const int emailFromWrapper = 2131493110;
			
			public const int emailToTextView = 2131493109;
			
			public const int end = 2131492919;
			
			public const int end_padder = 2131493202;
			
			public const int engineCapacityWrapper = 2131493163;
			
			public const int engineCapacity_EditView = 2131493164;
			
			public const int engineSettingsExplanation_textView = 2131493162;
			
			public const int enterAlways = 2131492934;
			
			public const int enterAlwaysCollapsed = 2131492935;
			
			public const int exitUntilCollapsed = 2131492936;
			
			public const int expand_activities_button = 2131492986;
			
			public const int expanded_menu = 2131493010;
			
			public const int fileDateTimeStamp_TextView = 2131493120;
			
			public const int fileDescription_TextView = 2131493119;
			
			public const int fileLength_TextView = 2131493121;
			
			public const int fileMaintenanceSelection_RecyclerView = 2131493161;
			
			public const int fileName_TextView = 2131493122;
			
			public const int fileSelection_RecyclerView = 2131493124;
			
			public const int fill = 2131492958;
			
			public const int fill_horizontal = 2131492963;
			
			public const int fill_vertical = 2131492947;
			
			public const int filled = 2131492959;
			
			public const int @fixed = 2131492956;
			
			public const int forever = 2131492980;
			
			public const int fullScreenGaugeLayout = 2131493128;
			
			public const int gauge1 = 2131493130;
			
			public const int gauge2 = 2131493131;
			
			public const int gauge3 = 2131493132;
			
			public const int gauge4 = 2131493133;
			
			public const int gauge5 = 2131493137;
			
			public const int gauge6 = 2131493141;
			
			public const int ghost_view = 2131492874;
			
			public const int gone = 2131492965;
			
			public const int googlesignin_explanation_textview = 2131493143;
			
			public const int googlesignin_scrollView = 2131493142;
			
			public const int group_divider = 2131493006;
			
			public const int guideline3 = 2131493277;
			
			public const int guideline_horizontal = 2131493140;
			
			public const int guideline_horizontal1 = 2131493134;
			
			public const int guideline_horizontal2 = 2131493135;
			
			public const int guideline_vertical = 2131493136;
			
			public const int guideline_vertical1 = 2131493138;
			
			public const int guideline_vertical2 = 2131493139;
			
			public const int headerLayout = 2131493177;
			
			public const int home = 2131492869;
			
			public const int homeAsUp = 2131492904;
			
			public const int icon = 2131492990;
			
			public const int icon_frame = 2131493118;
			
			public const int icon_group = 2131493201;
			
			public const int ifRoom = 2131492929;
			
			public const int image = 2131492987;
			
			public const int info = 2131493197;
			
			public const int infoTypeId_TextView = 2131493302;
			
			public const int invisible = 2131492966;
			
			public const int ipAddressWrapper = 2131493310;
			
			public const int ipAddress_EditView = 2131493311;
			
			public const int italic = 2131492981;
			
			public const int itemLayout = 2131493180;
			
			public const int item_touch_helper_previous_elevation = 2131492864;
			
			public const int labeled = 2131492942;
			
			public const int largeLabel = 2131493092;
			
			public const int left = 2131492948;
			
			public const int leftAxisTextView = 2131493224;
			
			public const int licenseEvaluationlayout = 2131493153;
			
			public const int line1 = 2131492892;
			
			public const int line3 = 2131492893;
			
			public const int linearLayout1 = 2131493108;
			
			public const int listMode = 2131492900;
			
			public const int listViewMenuItems = 2131493159;
			
			public const int list_item = 2131492989;
			
			public const int listviewAsciiResponses = 2131493079;
			
			public const int listviewConnectionSummary = 2131493082;
			
			public const int listviewContinuousMonitor = 2131493088;
			
			public const int listviewFreezeFrameData = 2131493262;
			
			public const int listviewHexResponses = 2131493081;
			
			public const int listviewMonitorStatus = 2131493169;
			
			public const int listviewNonContinuousMonitor = 2131493183;
			
			public const int listviewO2Sensor = 2131493263;
			
			public const int listviewOBDResponses = 2131493067;
			
			public const int listviewOnBoardMonitoring = 2131493210;
			
			public const int listviewOnBoardMonitoringCan = 2131493211;
			
			public const int listviewSupportedPids = 2131493299;
			
			public const int listviewVehicleInfo = 2131493270;
			
			public const int main_layout = 2131493157;
			
			public const int masked = 2131493315;
			
			public const int maxValue_TextView = 2131493208;
			
			public const int maximumTestValue_TextView = 2131493218;
			
			public const int maximumValue_TextView = 2131493206;
			
			public const int media_actions = 2131493190;
			
			public const int menu_cancel = 2131493339;
			
			public const int menu_pause = 2131493338;
			
			public const int menu_play = 2131493337;
			
			public const int menu_send = 2131493320;
			
			public const int message = 2131493033;
			
			public const int middle = 2131492920;
			
			public const int minValue_TextView = 2131493207;
			
			public const int mini = 2131492953;
			
			public const int minimumTestValue_TextView = 2131493217;
			
			public const int minimumValue_TextView = 2131493205;
			
			public const int monitorStatusHeader_TextView = 2131493167;
			
			public const int mtrl_child_content_container = 2131492884;
			
			public const int mtrl_internal_children_alpha_tag = 2131492885;
			
			public const int multiply = 2131492911;
			
			public const int navigation_header_container = 2131493097;
			
			public const int never = 2131492930;
			
			public const int none = 2131492905;
			
			public const int normal = 2131492901;
			
			public const int notification_background = 2131493199;
			
			public const int notification_main_column = 2131493193;
			
			public const int notification_main_column_container = 2131493192;
			
			public const int obdResponse_TextView = 2131493209;
			
			public const int obdmidDescription_TextView = 2131493213;
			
			public const int obdmid_TextView = 2131493212;
			
			public const int outline = 2131492960;
			
			public const int oxyPlotLayout = 2131493223;
			
			public const int packed = 2131492971;
			
			public const int padlockImageView = 2131493228;
			
			public const int pager = 2131493173;
			
			public const int parallax = 2131492951;
			
			public const int parent = 2131492967;
			
			public const int parentPanel = 2131492993;
			
			public const int parent_matrix = 2131492875;
			
			public const int percent = 2131492968;
			
			public const int pidDescriptionHeader_TextView = 2131493231;
			
			public const int pidDescription_TextView = 2131493126;
			
			public const int pidIDHeader_TextView = 2131493230;
			
			public const int pidID_TextView = 2131493125;
			
			public const int pidInformation_RecyclerView = 2131493233;
			
			public const int pidSelectedCheckBox = 2131493229;
			
			public const int pidSpinner_left = 2131493225;
			
			public const int pidSpinner_right = 2131493227;
			
			public const int pidValueHeader_TextView = 2131493232;
			
			public const int pidValue_TextView = 2131493127;
			
			public const int pid_information_recyclerview = 2131493255;
			
			public const int pin = 2131492952;
			
			public const int playbackLayout = 2131493238;
			
			public const int plot_view = 2131493222;
			
			public const int portNumberWrapper = 2131493312;
			
			public const int portNumber_EditView = 2131493313;
			
			public const int preferencelayout = 2131493050;
			
			public const int productDescription = 2131493176;
			
			public const int productSpinner = 2131493250;
			
			public const int productname = 2131493175;
			
			public const int progressBar = 2131493146;
			
			public const int progressBar1 = 2131493066;
			
			public const int progress_circular = 2131492870;
			
			public const int progress_horizontal = 2131492871;
			
			public const int purchasesubscriptionlayout = 2131493253;
			
			public const int radio = 2131493012;
			
			public const int recycler_view = 2131493240;
			
			public const int result_TextView = 2131493216;
			
			public const int right = 2131492949;
			
			public const int rightAxisTextView = 2131493226;
			
			public const int right_icon = 2131493198;
			
			public const int right_side = 2131493194;
			
			public const int save_image_matrix = 2131492876;
			
			public const int save_non_transition_alpha = 2131492877;
			
			public const int save_scale_type = 2131492878;
			
			public const int screen = 2131492912;
			
			public const int scroll = 2131492937;
			
			public const int scrollIndicatorDown = 2131492999;
			
			public const int scrollIndicatorUp = 2131492995;
			
			public const int scrollView = 2131492996;
			
			public const int scrollable = 2131492957;
			
			public const int search_badge = 2131493022;
			
			public const int search_bar = 2131493021;
			
			public const int search_button = 2131493023;
			
			public const int search_close_btn = 2131493028;
			
			public const int search_edit_frame = 2131493024;
			
			public const int search_go_btn = 2131493030;
			
			public const int search_mag_icon = 2131493025;
			
			public const int search_plate = 2131493026;
			
			public const int search_src_text = 2131493027;
			
			public const int search_voice_btn = 2131493031;
			
			public const int seekbar = 2131493241;
			
			public const int seekbar_value = 2131493242;
			
			public const int select_dialog_listview = 2131493032;
			
			public const int selected = 2131492943;
			
			public const int selectedfile_CheckBox = 2131493160;
			
			public const int shortcut = 2131493008;
			
			public const int showCustom = 2131492906;
			
			public const int showHome = 2131492907;
			
			public const int showTitle = 2131492908;
			
			public const int singleFuelGauge = 2131493284;
			
			public const int singleGauge = 2131493285;
			
			public const int smallLabel = 2131493091;
			
			public const int snackbar_action = 2131492886;
			
			public const int snackbar_text = 2131492887;
			
			public const int snap = 2131492938;
			
			public const int snapMargins = 2131492939;
			
			public const int spacer = 2131492992;
			
			public const int speedProgressBar = 2131493236;
			
			public const int speedSpinner = 2131493235;
			
			public const int speedTextView = 2131493234;
			
			public const int spinner = 2131493239;
			
			public const int spinnerEcu = 2131493107;
			
			public const int spinnerO2Sensor = 2131493054;
			
			public const int spinner_holder = 2131493053;
			
			public const int split_action_bar = 2131492872;
			
			public const int spread = 2131492969;
			
			public const int spread_inside = 2131492972;
			
			public const int src_atop = 2131492913;
			
			public const int src_in = 2131492914;
			
			public const int src_over = 2131492915;
			
			public const int standard = 2131492977;
			
			public const int start = 2131492950;
			
			public const int status_TextView = 2131493168;
			
			public const int status_bar_latest_event_content = 2131493189;
			
			public const int stretch = 2131492955;
			
			public const int subjectWrapper = 2131493112;
			
			public const int submenuarrow = 2131493009;
			
			public const int submit_area = 2131493029;
			
			public const int subscribedItemTextView = 2131493247;
			
			public const int subscriptionCurrencyCodeTextView = 2131493290;
			
			public const int subscriptionDescriptionTextView = 2131493289;
			
			public const int subscriptionItemExpiryTextView = 2131493248;
			
			public const int subscriptionPriceTextView = 2131493291;
			
			public const int subscriptionTypeTextView = 2131493249;
			
			public const int subscriptionsListview = 2131493252;
			
			public const int subscriptionsTextView = 2131493251;
			
			public const int supportedHeader_TextView = 2131493086;
			
			public const int supported_TextView = 2131493170;
			
			public const int switchWidget = 2131493243;
			
			public const int tabLayout = 2131493172;
			
			public const int tabMode = 2131492902;
			
			public const int tag_transition_group = 2131492894;
			
			public const int tag_unhandled_key_event_manager = 2131492895;
			
			public const int tag_unhandled_key_listeners = 2131492896;
			
			public const int testIDDescription_TextView = 2131493215;
			
			public const int testID_TextView = 2131493214;
			
			public const int testValue_TextView = 2131493221;
			
			public const int text = 2131492897;
			
			public const int text1 = 2131493283;
			
			public const int text2 = 2131492898;
			
			public const int textSpacerNoButtons = 2131492998;
			
			public const int textSpacerNoTitle = 2131492997;
			
			public const int textStart = 2131492954;
			
			public const int textValue = 2131493154;
			
			public const int textViewMessage = 2131493065;
			
			public const int textViewPidRate = 2131493257;
			
			public const int textViewResult1 = 2131493151;
			
			public const int textViewResult2 = 2131493152;
			
			public const int textView_asciiHeader = 2131493078;
			
			public const int textView_average_value = 2131493281;
			
			public const int textView_clearWarning = 2131493062;
			
			public const int textView_clearedExplanation = 2131493063;
			
			public const int textView_explanation = 2131493104;
			
			public const int textView_max_value = 2131493279;
			
			public const int textView_min_value = 2131493280;
			
			public const int textView_pid_description = 2131493275;
			
			public const int textView_pid_value = 2131493276;
			
			public const int textView_subHeader = 2131493129;
			
			public const int text_input_password_toggle = 2131493102;
			
			public const int textinput_counter = 2131492888;
			
			public const int textinput_error = 2131492889;
			
			public const int textinput_helper_text = 2131492890;
			
			public const int textview_additionalInfo = 2131493293;
			
			public const int textview_address = 2131493071;
			
			public const int textview_androidVersion = 2131493038;
			
			public const int textview_androidVersionName = 2131493039;
			
			public const int textview_badShutdownExplanation = 2131493052;
			
			public const int textview_company = 2131493042;
			
			public const int textview_companyName = 2131493043;
			
			public const int textview_copyright = 2131493046;
			
			public const int textview_copyrightDetails = 2131493047;
			
			public const int textview_description = 2131493246;
			
			public const int textview_device = 2131493069;
			
			public const int textview_deviceAddress = 2131493072;
			
			public const int textview_deviceIPAddress = 2131493075;
			
			public const int textview_deviceName = 2131493070;
			
			public const int textview_devicePortNumber = 2131493077;
			
			public const int textview_emailSentExplanation = 2131493116;
			
			public const int textview_error = 2131493245;
			
			public const int textview_errorCode = 2131493307;
			
			public const int textview_errorMessage = 2131493306;
			
			public const int textview_evaluationExpired = 2131493117;
			
			public const int textview_incorrectWifiDeviceSetupExplanation = 2131493147;
			
			public const int textview_internetRequiredExplanation = 2131493148;
			
			public const int textview_intro = 2131493294;
			
			public const int textview_ipaddress = 2131493074;
			
			public const int textview_licenseDeclinedExplanation = 2131493149;
			
			public const int textview_message = 2131493055;
			
			public const int textview_message1 = 2131493073;
			
			public const int textview_para1 = 2131493295;
			
			public const int textview_para2 = 2131493296;
			
			public const int textview_para3 = 2131493297;
			
			public const int textview_para4 = 2131493298;
			
			public const int textview_pid_description = 2131493278;
			
			public const int textview_portNumber = 2131493076;
			
			public const int textview_privacyPolicyExplanation = 2131493244;
			
			public const int textview_product = 2131493034;
			
			public const int textview_productName = 2131493035;
			
			public const int textview_rateOBDNow = 2131493254;
			
			public const int textview_restartRequiredExplanation = 2131493271;
			
			public const int textview_revisionHistory = 2131493273;
			
			public const int textview_subscription = 2131493048;
			
			public const int textview_subscriptionActiveExplanation = 2131493286;
			
			public const int textview_subscriptionAvailableExplanation = 2131493287;
			
			public const int textview_subscriptionDetails = 2131493049;
			
			public const int textview_subscriptionExpired = 2131493288;
			
			public const int textview_subscriptionRenewalFailedExplanation = 2131493292;
			
			public const int textview_support = 2131493044;
			
			public const int textview_supportDetails = 2131493045;
			
			public const int textview_targetVersion = 2131493040;
			
			public const int textview_targetVersionName = 2131493041;
			
			public const int textview_unverifiedEmailExplanation = 2131493301;
			
			public const int textview_verificationFailedExplanation = 2131493305;
			
			public const int textview_verifiedEmailExplanation = 2131493308;
			
			public const int textview_version = 2131493036;
			
			public const int textview_versionName = 2131493037;
			
			public const int tidDescription_TextView = 2131493220;
			
			public const int tid_TextView = 2131493203;
			
			public const int time = 2131493195;
			
			public const int title = 2131492899;
			
			public const int titleDividerNoCustom = 2131493005;
			
			public const int title_template = 2131493003;
			
			public const int toolbar = 2131493300;
			
			public const int toolbarBottom = 2131493174;
			
			public const int top = 2131492933;
			
			public const int topPanel = 2131493002;
			
			public const int topView = 2131493178;
			
			public const int touch_outside = 2131493095;
			
			public const int transition_current_scene = 2131492879;
			
			public const int transition_layout_save = 2131492880;
			
			public const int transition_position = 2131492881;
			
			public const int transition_scene_layoutid_cache = 2131492882;
			
			public const int transition_transform = 2131492883;
			
			public const int uniform = 2131492916;
			
			public const int units_TextView = 2131493204;
			
			public const int unlabeled = 2131492944;
			
			public const int up = 2131492873;
			
			public const int useLogo = 2131492909;
			
			public const int value_TextView = 2131493084;
			
			public const int view_offset_helper = 2131492891;
			
			public const int visible = 2131493314;
			
			public const int volumetricEfficiencyWrapper = 2131493165;
			
			public const int volumtricEfficiency_EditView = 2131493166;
			
			public const int webview = 2131493051;
			
			public const int wifiexplantion_textView = 2131493309;
			
			public const int withText = 2131492931;
			
			public const int wrap = 2131492970;
			
			public const int wrap_content = 2131492917;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Interpolator {
			
			public const int mtrl_fast_out_linear_in = 2131165184;
			
			public const int mtrl_fast_out_slow_in = 2131165185;
			
			public const int mtrl_linear = 2131165186;
			
			public const int mtrl_linear_out_slow_in = 2131165187;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131755008;
			
			public const int abc_config_activityShortDur = 2131755009;
			
			public const int app_bar_elevation_anim_duration = 2131755013;
			
			public const int bottom_sheet_slide_duration = 2131755014;
			
			public const int cancel_button_image_alpha = 2131755010;
			
			public const int config_tooltipAnimTime = 2131755011;
			
			public const int design_snackbar_text_max_lines = 2131755012;
			
			public const int design_tab_indicator_anim_duration_ms = 2131755015;
			
			public const int hide_password_duration = 2131755016;
			
			public const int mtrl_btn_anim_delay_ms = 2131755017;
			
			public const int mtrl_btn_anim_duration_ms = 2131755018;
			
			public const int mtrl_chip_anim_duration = 2131755019;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131755020;
			
			public const int show_password_duration = 2131755021;
			
			public const int status_bar_notification_info_maxnum = 2131755022;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
	}
}
#pragma warning restore 1591
