/*
 * Holds the shared GUI styles as public GUIStyle fields on the _gui_styles_common object that
 * Scenes.BuildGame makes. Scenes.Make walks these fields by reflection. It gives a null field a
 * new GUIStyle, and a field whose name matches a Texture2D in Global.gass gets that texture as its
 * normal background, so each field's name is its art's key. BuildGame's bus loop skips this type
 * because its name contains "Style", so it is added only through Make.
 */
using System;
using UnityEngine;

[Serializable]
public class c_GuiCommonStyleController : MonoBehaviour
{
	/// <summary>
	/// Each field starts with its own GUIStyle instance, so when Make sets a background on one
	/// field, no other field's style changes.
	/// </summary>
	public GUIStyle _tooltip_bottom_back = new GUIStyle();

	public GUIStyle _tooltip_center_back = new GUIStyle();

	public GUIStyle _tooltip_globalmap_back = new GUIStyle();

	public GUIStyle _tooltip_top_back = new GUIStyle();

	/// <summary>
	/// Renaming a field changes which bundle texture Make looks up for it. A name with no Texture2D
	/// in the bundle leaves the style's default background.
	/// </summary>
	public GUIStyle battle_cardone_disablepane = new GUIStyle();

	public GUIStyle battle_cardone_enablepane = new GUIStyle();

	public GUIStyle battle_cardone_nomoney_mobile = new GUIStyle();

	public GUIStyle battle_diamond = new GUIStyle();

	public GUIStyle battle_flag = new GUIStyle();

	public GUIStyle cf_blackscreenelement = new GUIStyle();

	public GUIStyle cf_blackscreenelement_tutor = new GUIStyle();

	public GUIStyle common_btn_spanel_fullscreen = new GUIStyle();

	public GUIStyle common_btn_spanel_music_off = new GUIStyle();

	public GUIStyle common_btn_spanel_music_on = new GUIStyle();

	public GUIStyle common_btn_spanel_sound_off = new GUIStyle();

	public GUIStyle common_btn_spanel_sound_on = new GUIStyle();

	public GUIStyle common_menu_back = new GUIStyle();

	public GUIStyle common_menu_btn = new GUIStyle();

	public GUIStyle common_menu_btn_disabled = new GUIStyle();

	public GUIStyle crf_back_bottom = new GUIStyle();

	public GUIStyle crf_back_top = new GUIStyle();

	public GUIStyle crf_back_top_textalpha = new GUIStyle();

	public GUIStyle crf_back_under_button = new GUIStyle();

	public GUIStyle crf_btn_cancel = new GUIStyle();

	public GUIStyle dotdark_90percent_trans_000000 = new GUIStyle();

	public GUIStyle emptystyle = new GUIStyle();

	/// <summary>
	/// Make sets only normal.background. Font, size, alignment, colours and the other states stay
	/// at the GUIStyle defaults unless other code sets them.
	/// </summary>
	public GUIStyle f_ar_12_c_green = new GUIStyle();

	public GUIStyle f_ar_12_c_red = new GUIStyle();

	public GUIStyle f_ar_12_c_yellowsimple = new GUIStyle();

	public GUIStyle f_ar_12_c_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_12_l_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_12_r_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_14_c_brown = new GUIStyle();

	public GUIStyle f_ar_14_c_brownbutton = new GUIStyle();

	public GUIStyle f_ar_14_c_yellowsimple = new GUIStyle();

	public GUIStyle f_ar_14_c_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_14_l_green = new GUIStyle();

	public GUIStyle f_ar_14_l_greenowsimple_ww = new GUIStyle();

	public GUIStyle f_ar_14_l_orangeowsimple_ww = new GUIStyle();

	public GUIStyle f_ar_14_l_red = new GUIStyle();

	public GUIStyle f_ar_14_l_wordwrap = new GUIStyle();

	public GUIStyle f_ar_14_l_yellowsimple = new GUIStyle();

	public GUIStyle f_ar_14_l_yellowsimple_ww = new GUIStyle();

	public GUIStyle f_ar_14_l_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_16_c_beigetext = new GUIStyle();

	public GUIStyle f_ar_16_c_yellowsimple_ww_mc = new GUIStyle();

	public GUIStyle f_ar_16_c_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_16_l_beigesimple = new GUIStyle();

	public GUIStyle f_ar_18_c_beigelist = new GUIStyle();

	public GUIStyle f_ar_18_c_brownbutton = new GUIStyle();

	public GUIStyle f_ar_18_c_yellowtitle = new GUIStyle();

	public GUIStyle f_ar_21_c_brownbutton = new GUIStyle();

	public GUIStyle f_ar_24_c_intro = new GUIStyle();

	public GUIStyle f_ar_30_c_brownbutton = new GUIStyle();

	public GUIStyle f_ar_40_c_brownbutton = new GUIStyle();

	public GUIStyle f_ar_9_c_brown = new GUIStyle();

	public GUIStyle font_arial_14_bold_center = new GUIStyle();

	public GUIStyle font_arial_14_bold_center_s = new GUIStyle();

	public GUIStyle font_arial_14_bold_left = new GUIStyle();

	public GUIStyle font_arial_14_bold_left_s = new GUIStyle();

	public GUIStyle font_arial_24_bold_center = new GUIStyle();

	public GUIStyle font_arial_24_bold_center_s = new GUIStyle();

	public GUIStyle font_arial_30_modified_center = new GUIStyle();

	/// <summary>
	/// Make reads only public instance fields of type GUIStyle. A private or static field, or a
	/// property, would get no art and no null fill.
	/// </summary>
	public GUIStyle gmf_airplane = new GUIStyle();

	public GUIStyle gmf_anim_elem_mission_current = new GUIStyle();

	public GUIStyle gmf_bigclouds = new GUIStyle();

	public GUIStyle gmf_blur_channels = new GUIStyle();

	public GUIStyle gmf_blur_highway = new GUIStyle();

	public GUIStyle gmf_blur_quarantine = new GUIStyle();

	public GUIStyle gmf_blur_sea = new GUIStyle();

	public GUIStyle gmf_blur_south = new GUIStyle();

	public GUIStyle gmf_elem_mission_bronze = new GUIStyle();

	public GUIStyle gmf_elem_mission_current_arrow = new GUIStyle();

	public GUIStyle gmf_elem_mission_gold = new GUIStyle();

	public GUIStyle gmf_elem_mission_notavailable = new GUIStyle();

	public GUIStyle gmf_elem_mission_silver = new GUIStyle();

	public GUIStyle gmf_elem_point_known = new GUIStyle();

	public GUIStyle gmf_elem_point_unknown = new GUIStyle();

	public GUIStyle gmf_fog_channels = new GUIStyle();

	public GUIStyle gmf_fog_highway = new GUIStyle();

	public GUIStyle gmf_fog_quarantine = new GUIStyle();

	public GUIStyle gmf_fog_sea = new GUIStyle();

	public GUIStyle gmf_fog_south = new GUIStyle();

	public GUIStyle gmf_global_map_back = new GUIStyle();

	/// <summary>
	/// A field set to null here would still get a style, because Make fills null GUIStyle fields
	/// before it does the texture lookup.
	/// </summary>
	public GUIStyle mobile_realbattle_break_btn = new GUIStyle();

	public GUIStyle mobile_realbattle_break_btn_disabled = new GUIStyle();

	public GUIStyle mobile_realbattle_cardlocked = new GUIStyle();

	public GUIStyle mobile_realbattle_cardpanel_background = new GUIStyle();

	public GUIStyle mobile_realbattle_cardpanel_background_06 = new GUIStyle();

	public GUIStyle mobile_realbattle_cardpanel_background_07 = new GUIStyle();

	public GUIStyle mobile_realbattle_cardpanel_background_08 = new GUIStyle();

	public GUIStyle mobile_realbattle_gendeck_back = new GUIStyle();

	public GUIStyle mobile_realbattle_manapanel = new GUIStyle();

	public GUIStyle mobile_realbattle_menu_btn = new GUIStyle();

	public GUIStyle mobile_realbattle_menu_btn_disabled = new GUIStyle();

	public GUIStyle mobile_realbattle_progress_background = new GUIStyle();

	public GUIStyle mobile_realbattle_progress_foreground = new GUIStyle();

	public GUIStyle mobile_realbattle_screennamepanel = new GUIStyle();

	public GUIStyle new_briefscreen_background = new GUIStyle();

	public GUIStyle new_briefscreen_portret_background = new GUIStyle();

	public GUIStyle new_menu_background = new GUIStyle();

	public GUIStyle new_optionscreen_background = new GUIStyle();

	public GUIStyle rw_button_close = new GUIStyle();

	public GUIStyle rw_button_disable = new GUIStyle();

	public GUIStyle rw_button_normal = new GUIStyle();

	public GUIStyle rw_bww_back = new GUIStyle();

	public GUIStyle rw_bww_credits = new GUIStyle();

	public GUIStyle rw_bww_zasvet = new GUIStyle();

	public GUIStyle rw_ef_back = new GUIStyle();

	public GUIStyle rw_ef_bullet_active = new GUIStyle();

	public GUIStyle rw_ef_bullet_unactive = new GUIStyle();

	public GUIStyle rw_gameover_back = new GUIStyle();

	public GUIStyle rw_gmf_exp_background = new GUIStyle();

	public GUIStyle rw_gmf_exp_fill = new GUIStyle();

	public GUIStyle rw_gmf_faq_button = new GUIStyle();

	public GUIStyle rw_gmf_fullscreen_button = new GUIStyle();

	public GUIStyle rw_gmf_fullscreen_button_d = new GUIStyle();

	public GUIStyle rw_gmf_left_background = new GUIStyle();

	public GUIStyle rw_gmf_menu_background = new GUIStyle();

	public GUIStyle rw_gmf_menu_button = new GUIStyle();

	public GUIStyle rw_gmf_money_panel = new GUIStyle();

	public GUIStyle rw_gmf_options_button = new GUIStyle();

	public GUIStyle rw_gmf_options_button_d = new GUIStyle();

	public GUIStyle rw_gmf_pause_button_d = new GUIStyle();

	public GUIStyle rw_gmf_pause_button_n = new GUIStyle();

	public GUIStyle rw_gmf_play_background = new GUIStyle();

	public GUIStyle rw_gmf_play_button = new GUIStyle();

	public GUIStyle rw_gmf_right_background = new GUIStyle();

	public GUIStyle rw_gmf_shop_button = new GUIStyle();

	public GUIStyle rw_inset_active = new GUIStyle();

	public GUIStyle rw_inset_disabled = new GUIStyle();

	/// <summary>
	/// Make calls Global.gass.Load twice for each field whose name matches a texture: once to test
	/// the type and once to assign it.
	/// </summary>
	public GUIStyle rw_intro_00 = new GUIStyle();

	public GUIStyle rw_intro_01 = new GUIStyle();

	public GUIStyle rw_intro_02 = new GUIStyle();

	public GUIStyle rw_intro_03 = new GUIStyle();

	public GUIStyle rw_intro_04 = new GUIStyle();

	public GUIStyle rw_intro_05 = new GUIStyle();

	public GUIStyle rw_intro_06 = new GUIStyle();

	public GUIStyle rw_intro_07 = new GUIStyle();

	public GUIStyle rw_intro_08 = new GUIStyle();

	public GUIStyle rw_intro_09 = new GUIStyle();

	public GUIStyle rw_maf_back = new GUIStyle();

	public GUIStyle rw_maf_btn_buy_n = new GUIStyle();

	public GUIStyle rw_maf_btn_left_d = new GUIStyle();

	public GUIStyle rw_maf_btn_left_n = new GUIStyle();

	public GUIStyle rw_maf_btn_right_d = new GUIStyle();

	public GUIStyle rw_maf_btn_right_n = new GUIStyle();

	public GUIStyle rw_maf_card_locked = new GUIStyle();

	public GUIStyle rw_maf_res_back = new GUIStyle();

	public GUIStyle rw_maf_res_back_down = new GUIStyle();

	public GUIStyle rw_maf_res_credits = new GUIStyle();

	public GUIStyle rw_maf_res_mana = new GUIStyle();

	public GUIStyle rw_maf_res_mana_down = new GUIStyle();

	public GUIStyle rw_md_background = new GUIStyle();

	public GUIStyle rw_md_frame_bottom = new GUIStyle();

	public GUIStyle rw_md_frame_center = new GUIStyle();

	public GUIStyle rw_md_frame_top = new GUIStyle();

	public GUIStyle rw_md_star_bronze = new GUIStyle();

	public GUIStyle rw_md_star_gold = new GUIStyle();

	public GUIStyle rw_md_star_silver = new GUIStyle();

	public GUIStyle rw_menu_button = new GUIStyle();

	public GUIStyle rw_menu_logo = new GUIStyle();

	public GUIStyle rw_msg_armyattack = new GUIStyle();

	public GUIStyle rw_msg_build = new GUIStyle();

	public GUIStyle rw_msg_finalwave = new GUIStyle();

	public GUIStyle rw_msg_gameover = new GUIStyle();

	public GUIStyle rw_msg_hugewave = new GUIStyle();

	public GUIStyle rw_msg_ready = new GUIStyle();

	public GUIStyle rw_msg_window_1 = new GUIStyle();

	public GUIStyle rw_msg_window_2 = new GUIStyle();

	public GUIStyle rw_nc_back = new GUIStyle();

	public GUIStyle rw_ns_back = new GUIStyle();

	public GUIStyle rw_ns_bronze = new GUIStyle();

	public GUIStyle rw_ns_gold = new GUIStyle();

	public GUIStyle rw_ns_silver = new GUIStyle();

	public GUIStyle rw_nu_back = new GUIStyle();

	public GUIStyle rw_op_keys_background = new GUIStyle();

	public GUIStyle rw_op_keys_line = new GUIStyle();

	public GUIStyle rw_op_video_background = new GUIStyle();

	public GUIStyle rw_pf_avatar_background = new GUIStyle();

	public GUIStyle rw_pf_avatar_n = new GUIStyle();

	public GUIStyle rw_pf_avatar_p = new GUIStyle();

	public GUIStyle rw_pf_background = new GUIStyle();

	public GUIStyle rw_pf_button_d = new GUIStyle();

	public GUIStyle rw_pf_button_n = new GUIStyle();

	public GUIStyle rw_pf_create = new GUIStyle();

	public GUIStyle rw_pf_hover = new GUIStyle();

	public GUIStyle rw_pf_rename_background = new GUIStyle();

	public GUIStyle rw_progress_finish = new GUIStyle();

	public GUIStyle rw_progress_flame = new GUIStyle();

	public GUIStyle rw_progress_font = new GUIStyle();

	public GUIStyle rw_progress_font_s = new GUIStyle();

	public GUIStyle rw_progress_start = new GUIStyle();

	public GUIStyle rw_rbf_actions_back = new GUIStyle();

	public GUIStyle rw_rbf_anim_res_begin = new GUIStyle();

	public GUIStyle rw_rbf_anim_res_finish = new GUIStyle();

	public GUIStyle rw_rbf_anim_res_repeat = new GUIStyle();

	public GUIStyle rw_rbf_button_destroy_d = new GUIStyle();

	public GUIStyle rw_rbf_button_destroy_n = new GUIStyle();

	public GUIStyle rw_rbf_button_getaway_d = new GUIStyle();

	public GUIStyle rw_rbf_button_getaway_n = new GUIStyle();

	public GUIStyle rw_rbf_button_repair_d = new GUIStyle();

	public GUIStyle rw_rbf_button_repair_n = new GUIStyle();

	public GUIStyle rw_rbf_button_select_n = new GUIStyle();

	public GUIStyle rw_rbf_card_anim_flash = new GUIStyle();

	public GUIStyle rw_rbf_card_btn_hover = new GUIStyle();

	public GUIStyle rw_rbf_card_cooldown = new GUIStyle();

	public GUIStyle rw_rbf_card_nomoney = new GUIStyle();

	/// <summary>
	/// Each field is looked up on its own name. Fields with similar names share a background only
	/// if the bundle holds a texture under each of those names.
	/// </summary>
	public GUIStyle rw_rbf_deck_back_05 = new GUIStyle();

	public GUIStyle rw_rbf_deck_back_06 = new GUIStyle();

	public GUIStyle rw_rbf_deck_back_07 = new GUIStyle();

	public GUIStyle rw_rbf_deck_back_08 = new GUIStyle();

	public GUIStyle rw_rbf_deck_back_09 = new GUIStyle();

	public GUIStyle rw_rbf_deck_back_10 = new GUIStyle();

	public GUIStyle rw_rbf_elife_back = new GUIStyle();

	public GUIStyle rw_rbf_elife_fill = new GUIStyle();

	public GUIStyle rw_rbf_enemy_back = new GUIStyle();

	public GUIStyle rw_rbf_levelprogress_back = new GUIStyle();

	public GUIStyle rw_rbf_levelprogress_fill = new GUIStyle();

	public GUIStyle rw_rbf_player_back = new GUIStyle();

	public GUIStyle rw_rbf_plife_back = new GUIStyle();

	public GUIStyle rw_rbf_plife_fill = new GUIStyle();

	public GUIStyle rw_rbf_tlife_back = new GUIStyle();

	public GUIStyle rw_rbf_tlife_fill = new GUIStyle();

	public GUIStyle rw_selector_disable = new GUIStyle();

	public GUIStyle rw_selector_normal = new GUIStyle();

	public GUIStyle rw_sf_back = new GUIStyle();

	public GUIStyle rw_sf_btn_buyed = new GUIStyle();

	public GUIStyle rw_sf_btn_cancel = new GUIStyle();

	public GUIStyle rw_sf_numproducts_back = new GUIStyle();

	public GUIStyle rw_sf_numproducts_btn_left = new GUIStyle();

	public GUIStyle rw_sf_numproducts_btn_left_disabled = new GUIStyle();

	public GUIStyle rw_sf_numproducts_btn_right = new GUIStyle();

	public GUIStyle rw_sf_numproducts_btn_right_disabled = new GUIStyle();

	public GUIStyle rw_sf_numproducts_elem_credits = new GUIStyle();

	public GUIStyle rw_sf_panel_active = new GUIStyle();

	public GUIStyle rw_sf_panel_inactive = new GUIStyle();

	public GUIStyle rw_tutorial_backbtn = new GUIStyle();

	public GUIStyle rw_tutorial_btnnext = new GUIStyle();

	public GUIStyle rw_tutorial_btnnext_disabled = new GUIStyle();

	public GUIStyle shop_arial_12_bold_yellow_tooltip = new GUIStyle();

	public GUIStyle shop_arial_14_bold_yellow_tooltip = new GUIStyle();

	public GUIStyle stfa_btns_musicmax = new GUIStyle();

	public GUIStyle stfa_btns_musicoff = new GUIStyle();

	public GUIStyle stfa_btns_scroll = new GUIStyle();

	public GUIStyle stfa_btns_soundmax = new GUIStyle();

	public GUIStyle stfa_btns_soundoff = new GUIStyle();

	public GUIStyle stfa_bullet_active = new GUIStyle();

	public GUIStyle stfa_bullet_unactive = new GUIStyle();

	public GUIStyle stfa_progress_back = new GUIStyle();

	/// <summary>
	/// A GUIStyle field added anywhere in this class is picked up the same way, with no list to
	/// update. If Global.gass is null when Make runs, no field gets a background.
	/// </summary>
	public GUIStyle stfa_progress_front = new GUIStyle();

}
