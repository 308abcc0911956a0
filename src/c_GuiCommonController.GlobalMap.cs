/*
 * Draws the global campaign map each GUI pass and handles its input, reading and updating shared
 * static state on Global. Dragging pans a 1920x1080 map, and the map's points are drawn in
 * configuration order, with each point whose ismission value is 9 numbered in turn and styled from
 * the player's level and mission progress. A bouncing arrow, scrolling clouds and rotated
 * airplanes are drawn after the markers. Fixed panels are laid over the map last: start mission,
 * credits, menu, level and experience, encyclopedia, and finally the shop panel.
 */
using System.Collections;

public partial class c_GuiCommonController : UnityEngine.MonoBehaviour {

	private void showGlobalMapGraphicFace(){
		UnityEngine.Event e;
		UnityEngine.Vector2 mouseOffset;
		// Panning reacts only to drag events while realmPos is on screen. A move is applied only
		// if the new offset stays in [-(1920 - screen size), 0]; otherwise that axis is dropped,
		// not clamped. For example, at width 1280 and offset -600, a delta of -50 gives -650,
		// which is below -640, so x stays at -600.
		if(UnityEngine.Event.current.type == UnityEngine.EventType.MouseDrag){
			e = UnityEngine.Event.current;
			if(e.isMouse && Global.realmPos.x >= 0 && (Global.realmPos.x <= UnityEngine.Screen.width) && Global.realmPos.y >= 0 && Global.realmPos.y <= UnityEngine.Screen.height){
				mouseOffset = e.delta;
				if(Global._global_map_offset_x + mouseOffset.x <= 0 && Global._global_map_offset_x + mouseOffset.x >= -(1920 - UnityEngine.Screen.width))
					Global._global_map_offset_x = (int)(Global._global_map_offset_x + mouseOffset.x);
				if(Global._global_map_offset_y + mouseOffset.y <= 0 && Global._global_map_offset_y + mouseOffset.y >= -(1080 - UnityEngine.Screen.height))
					Global._global_map_offset_y = (int)(Global._global_map_offset_y + mouseOffset.y);
			}
		}
		// k is the 1-based number of the next mission marker and advances only on points whose
		// ismission value is 9, so plain points never take a number.
		int k;
		k = 1;
		// Everything up to the matching EndGroup after the clouds is placed in map coordinates,
		// shifted by the pan offset.
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)Global._global_map_offset_x,(float)Global._global_map_offset_y,(float)1920,(float)1080));
		UnityEngine.GUI.Box(new UnityEngine.Rect((float)0,(float)0,(float)1920,(float)1080),string.Empty,gstyle_common.gmf_global_map_back);
		gui_GlobalMap_setDeactivatedAreas(true);
		float i;
		UnityScript.Lang.Array points;
		System.Collections.Hashtable point;
		UnityEngine.Vector2 pointPos;
		int isMission;
		// Each value from _configGlobalMapArr is read as a float and turned into a string key for
		// _configGlobalMap, so the keys there must match that float formatting, for example 1
		// becomes "1". The order of this array, and of each points array, sets mission numbering.
		var mapEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._configGlobalMapArr);
		while (mapEnumerator.MoveNext())
		{
			i = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mapEnumerator.Current);
			var pointsObj = Global._configGlobalMap[i.ToString()];
			if (!(pointsObj is UnityScript.Lang.Array)) pointsObj = Boo.Lang.Runtime.RuntimeServices.Coerce(pointsObj, typeof(UnityScript.Lang.Array));
			points = (UnityScript.Lang.Array) pointsObj;
			UnityScript.Lang.UnityRuntimeServices.Update(mapEnumerator, i);
			var pointEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(points);
			while (pointEnumerator.MoveNext())
			{
				var pointObj = pointEnumerator.Current;
				if (!(pointObj is System.Collections.Hashtable)) pointObj = Boo.Lang.Runtime.RuntimeServices.Coerce(pointObj, typeof(System.Collections.Hashtable));
				point = (System.Collections.Hashtable) pointObj;
				// Each point hashtable must hold a Vector2 under "pos" and an int under
				// "ismission", or the casts fail.
				pointPos = (UnityEngine.Vector2) point["pos"];
				UnityScript.Lang.UnityRuntimeServices.Update(pointEnumerator, point);
				isMission = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(point["ismission"]);
				UnityScript.Lang.UnityRuntimeServices.Update(pointEnumerator, point);
				// Missions numbered up to _userLevel use their _missionProgress entry, the next
				// one is treated as current, and later ones are locked. With _userLevel 2,
				// missions 1 and 2 read progress, mission 3 gets the arrow, and 4 onward are
				// unavailable.
				if(k < Global._userLevel+1){
					// Progress "0" draws the animated marker. someVector carries the animation
					// state between frames, so it must be written back from the call each time.
					if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._missionProgress[k-1], "0") && isMission == 9){//CURRENT MISSION
						someVector = Global.GUIAniTexture(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),gstyle_common.gmf_anim_elem_mission_current.normal.background,20,20,0.05f,someVector,false);
						// The number label moves one pixel right once k reaches 9.
						UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
						// An invisible button over the marker passes the zero-based mission index.
						if(UnityEngine.GUI.Button(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,UnityEngine.GUIStyle.none)) _clickOnMapMission(k-1);
						// setTooltipGlobalMap is given screen coordinates, so the pan offset is
						// added back to the marker position.
						if(gui_GlobalMap_canWeShowHintMission(k) && Global.notInterfaceOnGlobalMap(Global.gmPos))
							setTooltipGlobalMap(new UnityEngine.Rect(Global._global_map_offset_x+pointPos.x-24,Global._global_map_offset_y+pointPos.y-24,44,44),"Mission "+k+". \""+((Global._system_MissionsTexts[(k-1).ToString()] as System.Collections.Hashtable)["title"])+"\"",string.Empty);
						k = k + 1;
					}
					else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._missionProgress[k-1], "1") && isMission == 9){//BRONZE MISSION
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,gstyle_common.gmf_elem_mission_bronze);
						UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
						if(UnityEngine.GUI.Button(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,UnityEngine.GUIStyle.none)) _clickOnMapMission(k-1);
						if(gui_GlobalMap_canWeShowHintMission(k) && Global.notInterfaceOnGlobalMap(Global.gmPos))
							setTooltipGlobalMap(new UnityEngine.Rect(Global._global_map_offset_x+pointPos.x-24,Global._global_map_offset_y+pointPos.y-24,44,44),"Mission "+k+". \""+((Global._system_MissionsTexts[(k-1).ToString()] as System.Collections.Hashtable)["title"])+"\"",string.Empty);
						k = k + 1;
					}
					else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._missionProgress[k-1], "2") && isMission == 9){//SILVER MISSION
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,gstyle_common.gmf_elem_mission_silver);
						UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
						if(UnityEngine.GUI.Button(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,UnityEngine.GUIStyle.none)) _clickOnMapMission(k-1);
						if(gui_GlobalMap_canWeShowHintMission(k) && Global.notInterfaceOnGlobalMap(Global.gmPos))
							setTooltipGlobalMap(new UnityEngine.Rect(Global._global_map_offset_x+pointPos.x-24,Global._global_map_offset_y+pointPos.y-24,44,44),"Mission "+k+". \""+((Global._system_MissionsTexts[(k-1).ToString()] as System.Collections.Hashtable)["title"])+"\"",string.Empty);
						k = k + 1;
					}
					else if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._missionProgress[k-1], "3") && isMission == 9){//GOLD MISSION
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,gstyle_common.gmf_elem_mission_gold);
						UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
						if(UnityEngine.GUI.Button(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,UnityEngine.GUIStyle.none)) _clickOnMapMission(k-1);
						if(gui_GlobalMap_canWeShowHintMission(k) && Global.notInterfaceOnGlobalMap(Global.gmPos))
							setTooltipGlobalMap(new UnityEngine.Rect(Global._global_map_offset_x+pointPos.x-24,Global._global_map_offset_y+pointPos.y-24,44,44),"Mission "+k+". \""+((Global._system_MissionsTexts[(k-1).ToString()] as System.Collections.Hashtable)["title"])+"\"",string.Empty);
						k = k + 1;
					}
					else{
						// A mission point whose progress is not "0" to "3" also falls here. It is
						// drawn as a small known point and does not advance k, so every later
						// number shifts down.
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-12,pointPos.y-12,24,24),string.Empty,gstyle_common.gmf_elem_point_known);
					}
				}
				else if(k == Global._userLevel+1 && isMission == 9){
					Global._coordsArrowX = pointPos.x;
					Global._coordsArrowY = pointPos.y;
					someVector = Global.GUIAniTexture(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),gstyle_common.gmf_anim_elem_mission_current.normal.background,20,20,0.05f,someVector,false);
					UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
					// _userLevel equals k-1 here, so the click index matches the other branches.
					if(UnityEngine.GUI.Button(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,UnityEngine.GUIStyle.none)) _clickOnMapMission(Global._userLevel);
					k = k + 1;
				}
				else{
					// Locked missions still get a number but no button or tooltip.
					if(isMission == 9){
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-24,pointPos.y-24,44,44),string.Empty,gstyle_common.gmf_elem_mission_notavailable);
						UnityEngine.GUI.Label(new UnityEngine.Rect(pointPos.x-24+(k<9 == true ? 0 : 1),pointPos.y+9,44,44),k.ToString(),gstyle_common.f_ar_9_c_brown);
						k = k + 1;
					}
					else{
						UnityEngine.GUI.Box(new UnityEngine.Rect(pointPos.x-12,pointPos.y-12,24,24),string.Empty,gstyle_common.gmf_elem_point_unknown);
					}
				}
			}
		}
		k = 1;
		
		// The arrow offset eases back and forth between 0 and 14. Direction flips at 11 and at 2
		// instead of at the ends, since the eased value closes on its target gradually and would
		// take long to reach it.
		if(Global._offsetArrowAnimY < 14 && !(Global._offsetArrowAnimY_up)){
			Global._offsetArrowAnimY = iTween.FloatUpdate(Global._offsetArrowAnimY,(float)14,(float)(2));
			if(Global._offsetArrowAnimY > 11){
				Global._offsetArrowAnimY_up = true;
			}
		}
		else if(Global._offsetArrowAnimY > 0 && Global._offsetArrowAnimY_up){
			Global._offsetArrowAnimY = iTween.FloatUpdate(Global._offsetArrowAnimY,(float)0,(float)(2));
			if(Global._offsetArrowAnimY < 2){
				Global._offsetArrowAnimY_up = false;
			}
		}
		// The arrow is drawn 45 pixels further up than its 33-pixel half height, so it sits above
		// the marker and bounces down by the offset.
		UnityEngine.GUI.Box(new UnityEngine.Rect(Global._coordsArrowX-24,Global._coordsArrowY-33-45+Global._offsetArrowAnimY,48f,66f),string.Empty,gstyle_common.gmf_elem_mission_current_arrow);
		
		gui_GlobalMap_setDeactivatedAreas(false);
		
		
		// Three 1024-wide cloud tiles sit at x, x-1024 and x-2048. When x reaches 1920 it is reset
		// to 896, exactly one tile width back, so the tiles at 1920, 896 and -128 become 896, -128
		// and -1152, and the two visible positions are unchanged.
		UnityEngine.GUI.Box(new UnityEngine.Rect(Global._clouds_1x,0f,1024f,1024f),string.Empty,gstyle_common.gmf_bigclouds);
		UnityEngine.GUI.Box(new UnityEngine.Rect(Global._clouds_1x-1024,0f,1024f,1024f),string.Empty,gstyle_common.gmf_bigclouds);
		UnityEngine.GUI.Box(new UnityEngine.Rect(Global._clouds_1x-2048,0f,1024f,1024f),string.Empty,gstyle_common.gmf_bigclouds);
		Global._clouds_1x = iTween.FloatUpdate(Global._clouds_1x,(float)(2944),(float)(0.006));
		if(Global._clouds_1x >= 1920) Global._clouds_1x = (float)(896);
		
		UnityEngine.GUI.EndGroup();
		
		
		System.Collections.DictionaryEntry de;
		System.Collections.Hashtable gh;
		int x;
		int y;
		float angle;
		// Airplanes are drawn outside the map group, so the pan offset is added to each plane's cx
		// and cy by hand. Entries whose value is not a hashtable are skipped.
		var airplaneEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._airplanes);
		while (airplaneEnumerator.MoveNext())
		{
			de = (System.Collections.DictionaryEntry) airplaneEnumerator.Current;
			gh = de.Value as System.Collections.Hashtable;
			UnityScript.Lang.UnityRuntimeServices.Update(airplaneEnumerator, de);
			if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(gh, null)){
				x = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(gh["cx"]);
				y = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(gh["cy"]);
				angle = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(gh["angle"]);
				UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(Global._global_map_offset_x+x,Global._global_map_offset_y+y,96,96));
				// GUI.matrix is saved in the plane's hashtable before rotating about the 96x96 box
				// centre and restored afterwards, so the rotation does not spill onto later
				// drawing.
				gh["matrix"] = UnityEngine.GUI.matrix;
				UnityEngine.GUIUtility.RotateAroundPivot(angle,new UnityEngine.Vector2(48,48));
				// helpvector holds each plane's animation state and must already be a Vector2 in
				// the hashtable for the cast.
				gh["helpvector"] = Global.GUIAniTexture(new UnityEngine.Rect(0,0,96,96),gstyle_common.gmf_airplane.normal.background,4,4,0.7f,(UnityEngine.Vector2)gh["helpvector"],false);
				UnityEngine.GUI.matrix = (UnityEngine.Matrix4x4)gh["matrix"];
				UnityEngine.GUI.EndGroup();
			}
		}
		
		//CENTER
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2-124,UnityEngine.Screen.height-45,248,45));		
		UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,248,45),string.Empty,gstyle_common.rw_gmf_play_background);
		// The start button sends the same index as clicking the current mission marker, going
		// through globalBus.
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(36,2,175,43),string.Empty,gstyle_common.rw_gmf_play_button)) Global.globalBus.SendMessage("_clickOnMapMission",Global._userLevel);
		UnityEngine.GUI.Label(new UnityEngine.Rect(36,10,175,43),"Start mission",gstyle_common.f_ar_21_c_brownbutton);
		UnityEngine.GUI.EndGroup();
		
		//RIGHT
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width-163,0,163,57));
		UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,163,57),string.Empty,gstyle_common.rw_gmf_money_panel);
		
		// The credit label is left blank at zero or below, while the tooltip still shows the raw
		// number.
		UnityEngine.GUI.Label(new UnityEngine.Rect(83,10,52,13),Global._systemCredits <= 0 ? string.Empty : Global._makeShortDigit(Global._systemCredits),gstyle_common.f_ar_14_c_yellowtitle);
		// setTooltip takes screen coordinates, hence the rectangle is placed from the screen edge
		// and not from the group.
		setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width-118,9,173,37),"Credits ("+Global._systemCredits+")","Earned in battle. You can buy new combat cards in the shop with them.");
		
		UnityEngine.GUI.EndGroup();
		
		//LEFT
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0,0,163,57));
		UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,163,57),string.Empty,gstyle_common.rw_gmf_menu_background);
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(10,1,116,32),string.Empty,gstyle_common.rw_gmf_menu_button)){
			Global._playUI("sound_ui_click");
			Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface","ExitToMenuAsk");
		}
		UnityEngine.GUI.Label(new UnityEngine.Rect(16,7,98,20),"Menu",gstyle_common.f_ar_18_c_brownbutton);
		UnityEngine.GUI.EndGroup();
		
		//GLOBAL MAP
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2-220,0,441,63));
		
		UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,441,63),string.Empty,gstyle_common.rw_gmf_exp_background);
		
		int curMission;
		curMission = Global._userLevel+1;
		
		UnityEngine.GUI.Label(new UnityEngine.Rect(36,9,19,19),(Global._userLevel+1).ToString(),gstyle_common.f_ar_14_c_yellowtitle);
		setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width/2-188,4,27,27),"Level ("+(Global._userLevel+1).ToString()+")","Shows your progress in the game.");
		
		int missionMin;
		int missionMax;
		missionMin = Global._systemEXP_MIN;
		missionMax = Global._systemEXP_MAX;
		
		// The displayed mission is capped at _systemEXP_MAX so the bar never overfills.
		if(Global._userLevel+1 > Global._systemEXP_MAX) curMission = missionMax;
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(59,9,343,14));
		// Fill width is (cur - min) * 343 / (max - min) in integer arithmetic; min 1, max 11 and
		// cur 6 give 5 * 343 / 10 = 171 pixels. Equal bounds would divide by zero, so the full bar
		// is drawn instead.
		if(Global._systemEXP_MAX != Global._systemEXP_MIN){
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0,0,(curMission-missionMin)*343/(missionMax-missionMin),14));
			UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,343,14),string.Empty,gstyle_common.rw_gmf_exp_fill);
			UnityEngine.GUI.EndGroup();
		}
		else{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,343,14),string.Empty,gstyle_common.rw_gmf_exp_fill);
		}
		UnityEngine.GUI.EndGroup();
		// The same width is worked out again for the tooltip area, with 343 used when the bounds
		// are equal.
		int expWidth = missionMax != missionMin ? (curMission-missionMin)*343/(missionMax-missionMin) : 343;
		// Experience is shown as the capped mission number and the maximum, each times 100.
		setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width/2-159,9,expWidth,14),"Experience ("+(curMission*100)+"/"+(missionMax*100)+")","Necessary for getting access to more powerful combat cards. You get experience for accompliSheeng missions.");
		
		
		UnityEngine.GUI.EndGroup();
		
		
		
		//LEFT BOTTOM
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0,UnityEngine.Screen.height-67,84,67));
		UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,84,67),string.Empty,gstyle_common.rw_gmf_left_background);
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(4,23,40,40),string.Empty,gstyle_common.rw_gmf_faq_button)){
			Global._playUI("sound_ui_click");
			Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface","Library");
		}
		// The tooltip rectangle repeats the button position in screen coordinates, measured up
		// from the bottom.
		setTooltip(new UnityEngine.Rect(4,UnityEngine.Screen.height-44,40,40),"Encyclopaedia","In the encyclopaedia you will find useful information about the available weaponry, and the enemy forces.");
		
		
		
		
		UnityEngine.GUI.EndGroup();
		
		
		// The shop panel is drawn after every other element, so it appears on top of them.
		gui_common_shoppanel();		
		
	}

}
