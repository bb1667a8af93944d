#pragma warning disable 1591

namespace GarveLor.Droid {
	
	
	/// <summary>
	///  Resource classes
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {

		public partial class Drawable {

			public const int abc_ab_share_pack_mtrl_alpha = 2131230726;

			public const int abc_action_bar_item_background_material = 2131230727;

			public const int abc_btn_borderless_material = 2131230728;

			public const int abc_btn_check_material = 2131230729;

			public const int abc_btn_check_material_anim = 2131230730;

			public const int abc_btn_check_to_on_mtrl_000 = 2131230731;

			public const int abc_btn_check_to_on_mtrl_015 = 2131230732;

			public const int abc_btn_colored_material = 2131230733;

			public const int abc_btn_default_mtrl_shape = 2131230734;

			public const int abc_btn_radio_material = 2131230735;

			public const int abc_btn_radio_material_anim = 2131230736;

			public const int abc_btn_radio_to_on_mtrl_000 = 2131230737;

			public const int abc_btn_radio_to_on_mtrl_015 = 2131230738;

			public const int abc_btn_switch_to_on_mtrl_00001 = 2131230739;

			public const int abc_btn_switch_to_on_mtrl_00012 = 2131230740;

			public const int abc_cab_background_internal_bg = 2131230741;

			public const int abc_cab_background_top_material = 2131230742;

			public const int abc_cab_background_top_mtrl_alpha = 2131230743;

			public const int abc_control_background_material = 2131230744;

			public const int abc_dialog_material_background = 2131230745;

			public const int abc_edit_text_material = 2131230746;

			public const int abc_ic_ab_back_material = 2131230747;

			public const int abc_ic_arrow_drop_right_black_24dp = 2131230748;

			public const int abc_ic_clear_material = 2131230749;

			public const int abc_ic_commit_search_api_mtrl_alpha = 2131230750;

			public const int abc_ic_go_search_api_material = 2131230751;

			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131230752;

			public const int abc_ic_menu_cut_mtrl_alpha = 2131230753;

			public const int abc_ic_menu_overflow_material = 2131230754;

			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131230755;

			public const int abc_ic_menu_selectall_mtrl_alpha = 2131230756;

			public const int abc_ic_menu_share_mtrl_alpha = 2131230757;

			public const int abc_ic_search_api_material = 2131230758;

			public const int abc_ic_star_black_16dp = 2131230759;

			public const int abc_ic_star_black_36dp = 2131230760;

			public const int abc_ic_star_black_48dp = 2131230761;

			public const int abc_ic_star_half_black_16dp = 2131230762;

			public const int abc_ic_star_half_black_36dp = 2131230763;

			public const int abc_ic_star_half_black_48dp = 2131230764;

			public const int abc_ic_voice_search_api_material = 2131230765;

			public const int abc_item_background_holo_dark = 2131230766;

			public const int abc_item_background_holo_light = 2131230767;

			public const int abc_list_divider_material = 2131230768;

			public const int abc_list_divider_mtrl_alpha = 2131230769;

			public const int abc_list_focused_holo = 2131230770;

			public const int abc_list_longpressed_holo = 2131230771;

			public const int abc_list_pressed_holo_dark = 2131230772;

			public const int abc_list_pressed_holo_light = 2131230773;

			public const int abc_list_selector_background_transition_holo_dark = 2131230774;

			public const int abc_list_selector_background_transition_holo_light = 2131230775;

			public const int abc_list_selector_disabled_holo_dark = 2131230776;

			public const int abc_list_selector_disabled_holo_light = 2131230777;

			public const int abc_list_selector_holo_dark = 2131230778;

			public const int abc_list_selector_holo_light = 2131230779;

			public const int abc_menu_hardkey_panel_mtrl_mult = 2131230780;

			public const int abc_popup_background_mtrl_mult = 2131230781;

			public const int abc_ratingbar_indicator_material = 2131230782;

			public const int abc_ratingbar_material = 2131230783;

			public const int abc_ratingbar_small_material = 2131230784;

			public const int abc_scrubber_control_off_mtrl_alpha = 2131230785;

			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131230786;

			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131230787;

			public const int abc_scrubber_primary_mtrl_alpha = 2131230788;

			public const int abc_scrubber_track_mtrl_alpha = 2131230789;

			public const int abc_seekbar_thumb_material = 2131230790;

			public const int abc_seekbar_tick_mark_material = 2131230791;

			public const int abc_seekbar_track_material = 2131230792;

			public const int abc_spinner_mtrl_am_alpha = 2131230793;

			public const int abc_spinner_textfield_background_material = 2131230794;

			public const int abc_switch_thumb_material = 2131230795;

			public const int abc_switch_track_mtrl_alpha = 2131230796;

			public const int abc_tab_indicator_material = 2131230797;

			public const int abc_tab_indicator_mtrl_alpha = 2131230798;

			public const int abc_textfield_activated_mtrl_alpha = 2131230806;

			public const int abc_textfield_default_mtrl_alpha = 2131230807;

			public const int abc_textfield_search_activated_mtrl_alpha = 2131230808;

			public const int abc_textfield_search_default_mtrl_alpha = 2131230809;

			public const int abc_textfield_search_material = 2131230810;

			public const int abc_text_cursor_material = 2131230799;

			public const int abc_text_select_handle_left_mtrl_dark = 2131230800;

			public const int abc_text_select_handle_left_mtrl_light = 2131230801;

			public const int abc_text_select_handle_middle_mtrl_dark = 2131230802;

			public const int abc_text_select_handle_middle_mtrl_light = 2131230803;

			public const int abc_text_select_handle_right_mtrl_dark = 2131230804;

			public const int abc_text_select_handle_right_mtrl_light = 2131230805;

			public const int abc_vector_test = 2131230811;

			public const int accessoottenuto = 2131230812;

			public const int accessoremoto = 2131230813;

			public const int acqua = 2131230814;

			public const int action_aggiungi = 2131230815;

			public const int action_assistenza = 2131230816;

			public const int action_browse = 2131230817;

			public const int action_calendar = 2131230818;

			public const int action_call_green = 2131230819;

			public const int action_camera = 2131230820;

			public const int action_centrale = 2131230821;

			public const int action_cliente = 2131230822;

			public const int action_info = 2131230823;

			public const int action_interventi = 2131230824;

			public const int action_invia = 2131230825;

			public const int action_login = 2131230826;

			public const int action_navigatore = 2131230827;

			public const int action_ok = 2131230828;

			public const int action_refresh = 2131230829;

			public const int action_salva = 2131230830;

			public const int action_swap = 2131230831;

			public const int action_swap_fill = 2131230832;

			public const int action_tecnico = 2131230833;

			public const int action_toolbarmore = 2131230834;

			public const int aggressione = 2131230835;

			public const int anomaliaelettrica = 2131230836;

			public const int arrow_drop_down = 2131230837;

			public const int attiva = 2131230838;

			public const int avd_hide_password = 2131230839;

			public const int avd_show_password = 2131230840;

			public const int batteriabassa = 2131230841;

			public const int batteriaguasto = 2131230842;

			public const int batteriaradio = 2131230843;

			public const int btn_action_photobrowser_overlay = 2131230844;

			public const int btn_checkbox_checked_mtrl = 2131230845;

			public const int btn_checkbox_checked_to_unchecked_mtrl_animation = 2131230846;

			public const int btn_checkbox_unchecked_mtrl = 2131230847;

			public const int btn_checkbox_unchecked_to_checked_mtrl_animation = 2131230848;

			public const int btn_radio_off_mtrl = 2131230849;

			public const int btn_radio_off_to_on_mtrl_animation = 2131230850;

			public const int btn_radio_on_mtrl = 2131230851;

			public const int btn_radio_on_to_off_mtrl_animation = 2131230852;

			public const int button_send = 2131230853;

			public const int changed_occurrence = 2131230854;

			public const int check = 2131230855;

			public const int check_dark = 2131230856;

			public const int check_light = 2131230857;

			public const int circle = 2131230858;

			public const int close = 2131230859;

			public const int comandi_disinserimento = 2131230860;

			public const int comandi_gruppi = 2131230861;

			public const int comandi_inserimento = 2131230862;

			public const int comandi_scenari = 2131230863;

			public const int comandi_sensori = 2131230864;

			public const int comandi_tecnico = 2131230865;

			public const int comandi_uscite = 2131230866;

			public const int comandi_vari = 2131230867;

			public const int comando_attiva = 2131230868;

			public const int comando_disattiva = 2131230869;

			public const int comando_disinserisci = 2131230870;

			public const int comando_escludi = 2131230871;

			public const int comando_includi = 2131230872;

			public const int comando_inserisci = 2131230873;

			public const int comando_inserisci_istantaneo = 2131230874;

			public const int comando_inserisci_parziale = 2131230875;

			public const int common_full_open_on_phone = 2131230876;

			public const int common_google_signin_btn_icon_dark = 2131230877;

			public const int common_google_signin_btn_icon_dark_focused = 2131230878;

			public const int common_google_signin_btn_icon_dark_normal = 2131230879;

			public const int common_google_signin_btn_icon_dark_normal_background = 2131230880;

			public const int common_google_signin_btn_icon_disabled = 2131230881;

			public const int common_google_signin_btn_icon_light = 2131230882;

			public const int common_google_signin_btn_icon_light_focused = 2131230883;

			public const int common_google_signin_btn_icon_light_normal = 2131230884;

			public const int common_google_signin_btn_icon_light_normal_background = 2131230885;

			public const int common_google_signin_btn_text_dark = 2131230886;

			public const int common_google_signin_btn_text_dark_focused = 2131230887;

			public const int common_google_signin_btn_text_dark_normal = 2131230888;

			public const int common_google_signin_btn_text_dark_normal_background = 2131230889;

			public const int common_google_signin_btn_text_disabled = 2131230890;

			public const int common_google_signin_btn_text_light = 2131230891;

			public const int common_google_signin_btn_text_light_focused = 2131230892;

			public const int common_google_signin_btn_text_light_normal = 2131230893;

			public const int common_google_signin_btn_text_light_normal_background = 2131230894;

			public const int comunicazioneerrore = 2131230895;

			public const int contrattoscaduto = 2131230896;

			public const int delete = 2131230897;

			public const int delete_dark = 2131230898;

			public const int delete_light = 2131230899;

			public const int design_bottom_navigation_item_background = 2131230900;

			public const int design_fab_background = 2131230901;

			public const int design_ic_visibility = 2131230902;

			public const int design_ic_visibility_off = 2131230903;

			public const int design_password_eye = 2131230904;

			public const int design_snackbar_background = 2131230905;

			public const int deviazione = 2131230906;

			public const int disattiva = 2131230907;

			public const int disinserisci = 2131230908;

			public const int divieto = 2131230909;

			public const int edit = 2131230910;

			public const int edit_dark = 2131230911;

			public const int edit_light = 2131230912;

			public const int errore = 2131230913;

			public const int escludi = 2131230914;

			public const int espansione = 2131230915;

			public const int espansioneguasto = 2131230916;

			public const int event_name = 2131230917;

			public const int expand_codici = 2131230918;

			public const int expand_colleghi = 2131230919;

			public const int expand_contatti = 2131230920;

			public const int expand_info = 2131230921;

			public const int expand_interventi = 2131230922;

			public const int expand_navigatore = 2131230923;

			public const int expand_note = 2131230924;

			public const int expand_periferica = 2131230925;

			public const int expand_scadenze = 2131230926;

			public const int expand_telecamere = 2131230927;

			public const int expand_ticket = 2131230928;

			public const int expand_uscite = 2131230929;

			public const int expand_utenti = 2131230930;

			public const int firmavuota = 2131230931;

			public const int forzato = 2131230932;

			public const int furto = 2131230933;

			public const int gas = 2131230934;

			public const int generico = 2131230935;

			public const int googleg_disabled_color_18 = 2131230936;

			public const int googleg_standard_color_18 = 2131230937;

			public const int gruppo_disinserimento = 2131230938;

			public const int gruppo_inserimento = 2131230939;

			public const int guasto = 2131230940;

			public const int ic_audiotrack_dark = 2131230941;

			public const int ic_audiotrack_light = 2131230942;

			public const int ic_checked_checkbox = 2131230943;

			public const int ic_clock_black_24dp = 2131230944;

			public const int ic_dialog_close_dark = 2131230945;

			public const int ic_dialog_close_light = 2131230946;

			public const int ic_done = 2131230947;

			public const int ic_errorstatus = 2131230948;

			public const int ic_group_collapse_00 = 2131230949;

			public const int ic_group_collapse_01 = 2131230950;

			public const int ic_group_collapse_02 = 2131230951;

			public const int ic_group_collapse_03 = 2131230952;

			public const int ic_group_collapse_04 = 2131230953;

			public const int ic_group_collapse_05 = 2131230954;

			public const int ic_group_collapse_06 = 2131230955;

			public const int ic_group_collapse_07 = 2131230956;

			public const int ic_group_collapse_08 = 2131230957;

			public const int ic_group_collapse_09 = 2131230958;

			public const int ic_group_collapse_10 = 2131230959;

			public const int ic_group_collapse_11 = 2131230960;

			public const int ic_group_collapse_12 = 2131230961;

			public const int ic_group_collapse_13 = 2131230962;

			public const int ic_group_collapse_14 = 2131230963;

			public const int ic_group_collapse_15 = 2131230964;

			public const int ic_group_expand_00 = 2131230965;

			public const int ic_group_expand_01 = 2131230966;

			public const int ic_group_expand_02 = 2131230967;

			public const int ic_group_expand_03 = 2131230968;

			public const int ic_group_expand_04 = 2131230969;

			public const int ic_group_expand_05 = 2131230970;

			public const int ic_group_expand_06 = 2131230971;

			public const int ic_group_expand_07 = 2131230972;

			public const int ic_group_expand_08 = 2131230973;

			public const int ic_group_expand_09 = 2131230974;

			public const int ic_group_expand_10 = 2131230975;

			public const int ic_group_expand_11 = 2131230976;

			public const int ic_group_expand_12 = 2131230977;

			public const int ic_group_expand_13 = 2131230978;

			public const int ic_group_expand_14 = 2131230979;

			public const int ic_group_expand_15 = 2131230980;

			public const int ic_keyboard_black_24dp = 2131230981;

			public const int ic_media_pause_dark = 2131230982;

			public const int ic_media_pause_light = 2131230983;

			public const int ic_media_play_dark = 2131230984;

			public const int ic_media_play_light = 2131230985;

			public const int ic_media_stop_dark = 2131230986;

			public const int ic_media_stop_light = 2131230987;

			public const int ic_mr_button_connected_00_dark = 2131230988;

			public const int ic_mr_button_connected_00_light = 2131230989;

			public const int ic_mr_button_connected_01_dark = 2131230990;

			public const int ic_mr_button_connected_01_light = 2131230991;

			public const int ic_mr_button_connected_02_dark = 2131230992;

			public const int ic_mr_button_connected_02_light = 2131230993;

			public const int ic_mr_button_connected_03_dark = 2131230994;

			public const int ic_mr_button_connected_03_light = 2131230995;

			public const int ic_mr_button_connected_04_dark = 2131230996;

			public const int ic_mr_button_connected_04_light = 2131230997;

			public const int ic_mr_button_connected_05_dark = 2131230998;

			public const int ic_mr_button_connected_05_light = 2131230999;

			public const int ic_mr_button_connected_06_dark = 2131231000;

			public const int ic_mr_button_connected_06_light = 2131231001;

			public const int ic_mr_button_connected_07_dark = 2131231002;

			public const int ic_mr_button_connected_07_light = 2131231003;

			public const int ic_mr_button_connected_08_dark = 2131231004;

			public const int ic_mr_button_connected_08_light = 2131231005;

			public const int ic_mr_button_connected_09_dark = 2131231006;

			public const int ic_mr_button_connected_09_light = 2131231007;

			public const int ic_mr_button_connected_10_dark = 2131231008;

			public const int ic_mr_button_connected_10_light = 2131231009;

			public const int ic_mr_button_connected_11_dark = 2131231010;

			public const int ic_mr_button_connected_11_light = 2131231011;

			public const int ic_mr_button_connected_12_dark = 2131231012;

			public const int ic_mr_button_connected_12_light = 2131231013;

			public const int ic_mr_button_connected_13_dark = 2131231014;

			public const int ic_mr_button_connected_13_light = 2131231015;

			public const int ic_mr_button_connected_14_dark = 2131231016;

			public const int ic_mr_button_connected_14_light = 2131231017;

			public const int ic_mr_button_connected_15_dark = 2131231018;

			public const int ic_mr_button_connected_15_light = 2131231019;

			public const int ic_mr_button_connected_16_dark = 2131231020;

			public const int ic_mr_button_connected_16_light = 2131231021;

			public const int ic_mr_button_connected_17_dark = 2131231022;

			public const int ic_mr_button_connected_17_light = 2131231023;

			public const int ic_mr_button_connected_18_dark = 2131231024;

			public const int ic_mr_button_connected_18_light = 2131231025;

			public const int ic_mr_button_connected_19_dark = 2131231026;

			public const int ic_mr_button_connected_19_light = 2131231027;

			public const int ic_mr_button_connected_20_dark = 2131231028;

			public const int ic_mr_button_connected_20_light = 2131231029;

			public const int ic_mr_button_connected_21_dark = 2131231030;

			public const int ic_mr_button_connected_21_light = 2131231031;

			public const int ic_mr_button_connected_22_dark = 2131231032;

			public const int ic_mr_button_connected_22_light = 2131231033;

			public const int ic_mr_button_connected_23_dark = 2131231034;

			public const int ic_mr_button_connected_23_light = 2131231035;

			public const int ic_mr_button_connected_24_dark = 2131231036;

			public const int ic_mr_button_connected_24_light = 2131231037;

			public const int ic_mr_button_connected_25_dark = 2131231038;

			public const int ic_mr_button_connected_25_light = 2131231039;

			public const int ic_mr_button_connected_26_dark = 2131231040;

			public const int ic_mr_button_connected_26_light = 2131231041;

			public const int ic_mr_button_connected_27_dark = 2131231042;

			public const int ic_mr_button_connected_27_light = 2131231043;

			public const int ic_mr_button_connected_28_dark = 2131231044;

			public const int ic_mr_button_connected_28_light = 2131231045;

			public const int ic_mr_button_connected_29_dark = 2131231046;

			public const int ic_mr_button_connected_29_light = 2131231047;

			public const int ic_mr_button_connected_30_dark = 2131231048;

			public const int ic_mr_button_connected_30_light = 2131231049;

			public const int ic_mr_button_connecting_00_dark = 2131231050;

			public const int ic_mr_button_connecting_00_light = 2131231051;

			public const int ic_mr_button_connecting_01_dark = 2131231052;

			public const int ic_mr_button_connecting_01_light = 2131231053;

			public const int ic_mr_button_connecting_02_dark = 2131231054;

			public const int ic_mr_button_connecting_02_light = 2131231055;

			public const int ic_mr_button_connecting_03_dark = 2131231056;

			public const int ic_mr_button_connecting_03_light = 2131231057;

			public const int ic_mr_button_connecting_04_dark = 2131231058;

			public const int ic_mr_button_connecting_04_light = 2131231059;

			public const int ic_mr_button_connecting_05_dark = 2131231060;

			public const int ic_mr_button_connecting_05_light = 2131231061;

			public const int ic_mr_button_connecting_06_dark = 2131231062;

			public const int ic_mr_button_connecting_06_light = 2131231063;

			public const int ic_mr_button_connecting_07_dark = 2131231064;

			public const int ic_mr_button_connecting_07_light = 2131231065;

			public const int ic_mr_button_connecting_08_dark = 2131231066;

			public const int ic_mr_button_connecting_08_light = 2131231067;

			public const int ic_mr_button_connecting_09_dark = 2131231068;

			public const int ic_mr_button_connecting_09_light = 2131231069;

			public const int ic_mr_button_connecting_10_dark = 2131231070;

			public const int ic_mr_button_connecting_10_light = 2131231071;

			public const int ic_mr_button_connecting_11_dark = 2131231072;

			public const int ic_mr_button_connecting_11_light = 2131231073;

			public const int ic_mr_button_connecting_12_dark = 2131231074;

			public const int ic_mr_button_connecting_12_light = 2131231075;

			public const int ic_mr_button_connecting_13_dark = 2131231076;

			public const int ic_mr_button_connecting_13_light = 2131231077;

			public const int ic_mr_button_connecting_14_dark = 2131231078;

			public const int ic_mr_button_connecting_14_light = 2131231079;

			public const int ic_mr_button_connecting_15_dark = 2131231080;

			public const int ic_mr_button_connecting_15_light = 2131231081;

			public const int ic_mr_button_connecting_16_dark = 2131231082;

			public const int ic_mr_button_connecting_16_light = 2131231083;

			public const int ic_mr_button_connecting_17_dark = 2131231084;

			public const int ic_mr_button_connecting_17_light = 2131231085;

			public const int ic_mr_button_connecting_18_dark = 2131231086;

			public const int ic_mr_button_connecting_18_light = 2131231087;

			public const int ic_mr_button_connecting_19_dark = 2131231088;

			public const int ic_mr_button_connecting_19_light = 2131231089;

			public const int ic_mr_button_connecting_20_dark = 2131231090;

			public const int ic_mr_button_connecting_20_light = 2131231091;

			public const int ic_mr_button_connecting_21_dark = 2131231092;

			public const int ic_mr_button_connecting_21_light = 2131231093;

			public const int ic_mr_button_connecting_22_dark = 2131231094;

			public const int ic_mr_button_connecting_22_light = 2131231095;

			public const int ic_mr_button_connecting_23_dark = 2131231096;

			public const int ic_mr_button_connecting_23_light = 2131231097;

			public const int ic_mr_button_connecting_24_dark = 2131231098;

			public const int ic_mr_button_connecting_24_light = 2131231099;

			public const int ic_mr_button_connecting_25_dark = 2131231100;

			public const int ic_mr_button_connecting_25_light = 2131231101;

			public const int ic_mr_button_connecting_26_dark = 2131231102;

			public const int ic_mr_button_connecting_26_light = 2131231103;

			public const int ic_mr_button_connecting_27_dark = 2131231104;

			public const int ic_mr_button_connecting_27_light = 2131231105;

			public const int ic_mr_button_connecting_28_dark = 2131231106;

			public const int ic_mr_button_connecting_28_light = 2131231107;

			public const int ic_mr_button_connecting_29_dark = 2131231108;

			public const int ic_mr_button_connecting_29_light = 2131231109;

			public const int ic_mr_button_connecting_30_dark = 2131231110;

			public const int ic_mr_button_connecting_30_light = 2131231111;

			public const int ic_mr_button_disabled_dark = 2131231112;

			public const int ic_mr_button_disabled_light = 2131231113;

			public const int ic_mr_button_disconnected_dark = 2131231114;

			public const int ic_mr_button_disconnected_light = 2131231115;

			public const int ic_mr_button_grey = 2131231116;

			public const int ic_mtrl_checked_circle = 2131231117;

			public const int ic_mtrl_chip_checked_black = 2131231118;

			public const int ic_mtrl_chip_checked_circle = 2131231119;

			public const int ic_mtrl_chip_close_circle = 2131231120;

			public const int ic_successstatus = 2131231121;

			public const int ic_unchecked_checkbox = 2131231122;

			public const int ic_vol_mute = 2131231123;

			public const int ic_vol_type_speaker_dark = 2131231124;

			public const int ic_vol_type_speaker_group_dark = 2131231125;

			public const int ic_vol_type_speaker_group_light = 2131231126;

			public const int ic_vol_type_speaker_light = 2131231127;

			public const int ic_vol_type_tv_dark = 2131231128;

			public const int ic_vol_type_tv_light = 2131231129;

			public const int ic_vol_unmute = 2131231130;

			public const int icon = 2131231131;

			public const int icon_notalive = 2131231132;

			public const int icon_test = 2131231133;

			public const int impianto_azienda = 2131231134;

			public const int impianto_banca = 2131231135;

			public const int impianto_generico = 2131231136;

			public const int impianto_importante = 2131231137;

			public const int impianto_negozio = 2131231138;

			public const int impianto_prova = 2131231139;

			public const int impianto_pubblico = 2131231140;

			public const int impianto_ristorante = 2131231141;

			public const int impianto_scuola = 2131231142;

			public const int impianto_servizio = 2131231143;

			public const int incendio = 2131231144;

			public const int includi = 2131231145;

			public const int inprogrammazione = 2131231146;

			public const int inserimento = 2131231147;

			public const int inserisci = 2131231148;

			public const int logerrore = 2131231149;

			public const int mancanzareteelettrica = 2131231150;

			public const int manomissione = 2131231151;

			public const int material_cursor_drawable = 2131231152;

			public const int material_ic_calendar_black_24dp = 2131231153;

			public const int material_ic_clear_black_24dp = 2131231154;

			public const int material_ic_edit_black_24dp = 2131231155;

			public const int material_ic_keyboard_arrow_left_black_24dp = 2131231156;

			public const int material_ic_keyboard_arrow_next_black_24dp = 2131231157;

			public const int material_ic_keyboard_arrow_previous_black_24dp = 2131231158;

			public const int material_ic_keyboard_arrow_right_black_24dp = 2131231159;

			public const int material_ic_menu_arrow_down_black_24dp = 2131231160;

			public const int material_ic_menu_arrow_up_black_24dp = 2131231161;

			public const int menu_buffer = 2131231162;

			public const int menu_centrali = 2131231163;

			public const int menu_clienti = 2131231164;

			public const int menu_colleghi = 2131231165;

			public const int menu_icon = 2131231166;

			public const int menu_impostazioni = 2131231167;

			public const int menu_interventi = 2131231168;

			public const int menu_logout = 2131231169;

			public const int menu_permessi = 2131231170;

			public const int menu_qr = 2131231171;

			public const int menu_tecnico = 2131231172;

			public const int menu_ticket = 2131231173;

			public const int menu_veicoli = 2131231174;

			public const int mr_button_connected_dark = 2131231175;

			public const int mr_button_connected_light = 2131231176;

			public const int mr_button_connecting_dark = 2131231177;

			public const int mr_button_connecting_light = 2131231178;

			public const int mr_button_dark = 2131231179;

			public const int mr_button_dark_static = 2131231180;

			public const int mr_button_light = 2131231181;

			public const int mr_button_light_static = 2131231182;

			public const int mr_cast_checkbox = 2131231183;

			public const int mr_cast_group_seekbar_track = 2131231184;

			public const int mr_cast_mute_button = 2131231185;

			public const int mr_cast_route_seekbar_track = 2131231186;

			public const int mr_cast_stop = 2131231187;

			public const int mr_cast_thumb = 2131231188;

			public const int mr_dialog_close_dark = 2131231189;

			public const int mr_dialog_close_light = 2131231190;

			public const int mr_dialog_material_background_dark = 2131231191;

			public const int mr_dialog_material_background_light = 2131231192;

			public const int mr_group_collapse = 2131231193;

			public const int mr_group_expand = 2131231194;

			public const int mr_media_pause_dark = 2131231195;

			public const int mr_media_pause_light = 2131231196;

			public const int mr_media_play_dark = 2131231197;

			public const int mr_media_play_light = 2131231198;

			public const int mr_media_stop_dark = 2131231199;

			public const int mr_media_stop_light = 2131231200;

			public const int mr_vol_type_audiotrack_dark = 2131231201;

			public const int mr_vol_type_audiotrack_light = 2131231202;

			public const int mtrl_dialog_background = 2131231203;

			public const int mtrl_dropdown_arrow = 2131231204;

			public const int mtrl_ic_arrow_drop_down = 2131231205;

			public const int mtrl_ic_arrow_drop_up = 2131231206;

			public const int mtrl_ic_cancel = 2131231207;

			public const int mtrl_ic_error = 2131231208;

			public const int mtrl_popupmenu_background = 2131231209;

			public const int mtrl_popupmenu_background_dark = 2131231210;

			public const int mtrl_tabs_default_indicator = 2131231211;

			public const int multimedia = 2131231212;

			public const int navigation_empty_icon = 2131231213;

			public const int nofurto24 = 2131231214;

			public const int norete = 2131231215;

			public const int notest = 2131231216;

			public const int notifica = 2131231217;

			public const int notificaicon = 2131231218;

			public const int notification = 2131231219;

			public const int notification_action_background = 2131231220;

			public const int notification_bg = 2131231221;

			public const int notification_bg_low = 2131231222;

			public const int notification_bg_low_normal = 2131231223;

			public const int notification_bg_low_pressed = 2131231224;

			public const int notification_bg_normal = 2131231225;

			public const int notification_bg_normal_pressed = 2131231226;

			public const int notification_icon_background = 2131231227;

			public const int notification_template_icon_bg = 2131231228;

			public const int notification_template_icon_low_bg = 2131231229;

			public const int notification_tile_bg = 2131231230;

			public const int notify_panel_notification_icon_bg = 2131231231;

			public const int occurrence = 2131231232;

			public const int ok = 2131231233;

			public const int on = 2131231234;

			public const int orologio = 2131231235;

			public const int orologioerrore = 2131231236;

			public const int palette = 2131231237;

			public const int panico = 2131231238;

			public const int periodico = 2131231239;

			public const int r_accessoottenuto = 2131231240;

			public const int r_inserimento = 2131231241;

			public const int r_mancanzareteelettrica = 2131231242;

			public const int radio = 2131231243;

			public const int radio_button = 2131231244;

			public const int radio_button_checked = 2131231245;

			public const int rele = 2131231246;

			public const int releguasto = 2131231247;

			public const int reminder = 2131231248;

			public const int repeat = 2131231249;

			public const int reset = 2131231250;

			public const int ricevitore = 2131231251;

			public const int ripetitoreguasto = 2131231252;

			public const int roundedbg = 2131231253;

			public const int roundedbgdark = 2131231254;

			public const int sensore = 2131231255;

			public const int sensore_allarme = 2131231256;

			public const int sensore_aperto = 2131231257;

			public const int sensore_escluso = 2131231258;

			public const int sensore_manomesso = 2131231259;

			public const int sensore_ripristinato = 2131231260;

			public const int sensoreerrore = 2131231261;

			public const int sensorefumo = 2131231262;

			public const int signature_pad_background = 2131231263;

			public const int sirena = 2131231264;

			public const int stampante = 2131231265;

			public const int stampantecarta = 2131231266;

			public const int tab_centrali = 2131231267;

			public const int tab_centrali_fill = 2131231268;

			public const int tab_centrali_selector = 2131231269;

			public const int tab_comandi = 2131231270;

			public const int tab_comandi_fill = 2131231271;

			public const int tab_comandi_selector = 2131231272;

			public const int tab_eventi = 2131231273;

			public const int tab_eventi_fill = 2131231274;

			public const int tab_eventi_selector = 2131231275;

			public const int tab_expand = 2131231276;

			public const int tab_expand_fill = 2131231277;

			public const int tab_expand_selector = 2131231278;

			public const int tab_gruppi = 2131231279;

			public const int tab_gruppi_fill = 2131231280;

			public const int tab_gruppi_selector = 2131231281;

			public const int tab_info = 2131231282;

			public const int tab_info_fill = 2131231283;

			public const int tab_info_selector = 2131231284;

			public const int tab_interventi = 2131231285;

			public const int tab_interventi_fill = 2131231286;

			public const int tab_interventi_selector = 2131231287;

			public const int tab_sensori = 2131231288;

			public const int tab_sensori_fill = 2131231289;

			public const int tab_sensori_selector = 2131231290;

			public const int tab_ticket = 2131231291;

			public const int tab_ticket_fill = 2131231292;

			public const int tab_ticket_selector = 2131231293;

			public const int tab_utenti = 2131231294;

			public const int tab_utenti_fill = 2131231295;

			public const int teleassistenza = 2131231296;

			public const int teleassistenzaerrore = 2131231297;

			public const int telefono = 2131231298;

			public const int telefonoguasto = 2131231299;

			public const int test = 2131231300;

			public const int test_custom_background = 2131231301;

			public const int time = 2131231302;

			public const int timezone = 2131231303;

			public const int tooltip_frame_dark = 2131231304;

			public const int tooltip_frame_light = 2131231305;

			public const int uscita_attiva = 2131231306;

			public const int uscita_disattiva = 2131231307;

			public const int utente = 2131231308;

			public const int watermark = 2131231309;

			public const int zonaerrore = 2131231310;

			public const int zonaesclusa = 2131231311;
		}
	}
}
#pragma warning restore 1591
