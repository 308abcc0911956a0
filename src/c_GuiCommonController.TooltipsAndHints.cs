/*
 * Draws the common HUD's utility buttons, hover tooltips and floating health bars with Unity's
 * immediate-mode GUI, so each call here takes effect only during an OnGUI pass. The setTooltip
 * helpers share state through Global fields: title, content, rect, bottom text and size flags.
 * They build up tooltip_Time across passes until the same tooltip has been hovered long enough to
 * be shown. tooltipShowAt then lays out and draws a tooltip from the values it is given. The
 * life-hint methods walk Global._towers and Global._mobs, project each living unit to the screen
 * and draw a clipped bar above it.
 */
using UnityEngine;
using System.Collections;

	public partial class c_GuiCommonController : MonoBehaviour {
	   
	   // H-кнопки
	   private void gui_common_utilitybtn() {

		// Three 26-pixel slots are stacked at y 0, 27 and 54 inside a 26x85 group at (98,55). The
		// buttons use group-local coordinates, while the setTooltip rects below give the same
		// spots in screen coordinates from the base point (Screen.width-128, Screen.height-233).
		GUI.BeginGroup(new Rect(98, 55, 26, 85));
		
		//fs
			if (Global._userLevel>0) {
				// The full-screen toggle works only when Global._userLevel is above 0; otherwise a
				// disabled box fills the same slot.
				if (GUI.Button(new Rect(0,0,26,26), "", gstyle_common.rw_gmf_fullscreen_button)) {
					// Going from windowed to full screen uses the current display resolution, and
					// going back uses a fixed 800x600 window. Both branches then send the same two
					// messages so the global map and the camera adjust to the new screen size.
					if (Screen.fullScreen!=true) {
						Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
						Global.globalBus.SendMessage("_normalize_global_map");
						Global.globalBus.SendMessage("_setCameraToCurrentLevel");
					}
					else
					{
						Screen.SetResolution(800, 600, false);
						Global.globalBus.SendMessage("_normalize_global_map");
						Global.globalBus.SendMessage("_setCameraToCurrentLevel");
					}
				}
			}
			else
			GUI.Box(new Rect(0,0,26,26),"", gstyle_common.rw_gmf_fullscreen_button_d);
			
		// The tooltip offers the mode opposite to the current one and is registered even when the
		// button is disabled.
		if (Screen.fullScreen==false)
		{ setTooltip(new Rect(Screen.width-128+98, Screen.height-233+55, 26,26),"Full-screen mode", "Enable full-screen mode."); }
		else { setTooltip(new Rect(Screen.width-128+98, Screen.height-233+55, 26,26),"Window mode", "Enable window mode."); }			
			
		//pause
			if ((Global._isBattleGoingRightNow)&&(Global._userLevel>0)) {
				// Pause can be clicked only while a battle is running and the user level is above
				// 0. A click plays the click sound, asks the game controller to pause and switches
				// the message interface to "PauseMessage".
				if (GUI.Button(new Rect(0,27,26,26), "", gstyle_common.rw_gmf_pause_button_n)) {
					Global._playUI("sound_ui_click");
					Global.globalBus.SendMessage("c_GameController_Base_command_setGamePauseInBattleMode");
					Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "PauseMessage");
				}
			}
			else
				GUI.Box(new Rect(0,27,26,26), "", gstyle_common.rw_gmf_pause_button_d);

		// The hover tooltip is registered whether or not the button is enabled, so a disabled
		// pause still explains itself.
		setTooltip(new Rect(Screen.width-128+98, Screen.height-233+55+27, 26, 26), "Pause", "Pause the game. Active only during combat."); 
		
		
		
		//options
			if (Global._userLevel>1) {
				// Options need a user level above 1, a stricter condition than the other two
				// buttons.
				if (GUI.Button(new Rect(0,54,26,26), "", gstyle_common.rw_gmf_options_button)) {
					Global.globalBus.SendMessage("c_GameController_Base_command_setGamePauseInBattleMode");
					// The clone is taken before Options opens, so Global._settings_hash_copy holds
					// the settings as they were at the moment of opening.
					Global._settings_hash_copy = Global.cloneHashtable(Global._settings_hash);
					Global._playUI("sound_ui_click");
					Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Options");
				}
			}
			else
				GUI.Box(new Rect(0,54,26,26),"", gstyle_common.rw_gmf_options_button_d);
			
		setTooltip(new Rect(Screen.width-128+98, Screen.height-233+55+54, 26, 26), "Settings", "Here you can change the sound, graphics, and a see list of hotkeys."); 

		GUI.EndGroup ();   	 
	   }	// gui_common_utilitybtn
	   
			/// <summary>
			/// Runs the same hover checks as setTooltip and also marks the tooltip as the small,
			/// title-only kind that tooltipShowAt draws at a fixed 243x40.
			/// </summary>
			private void setTooltipGlobalMap (Rect hrect, string title, string content) {
					if ((hrect.Contains(Global.gmPos)) && (Global._guiLayersPointer_current==Global._guiLayersPointer) && (!Global._isTutorialShowing)) {
						Global._tooltip_is_tooltip_small=true;
						setTooltip(hrect, title, content);	
					}
					
			}

			/// <summary>
			/// Must be called on every GUI pass for each hoverable rect. It acts only when
			/// Global.gmPos is inside hrect, the current GUI layer is the active one and no
			/// tutorial is showing. The concatenated title+content tells whether the same tooltip
			/// is still hovered. For example, if tooltip_MaxTimer were 0.5 at 60 fps, the first
			/// pass stores the text and later passes add about 0.0167 each, so the tooltip appears
			/// after about 30 more passes.
			/// </summary>
			private void setTooltip (Rect hrect, string title, string content) {

				if ((hrect.Contains(Global.gmPos)) && (Global._guiLayersPointer_current==Global._guiLayersPointer) && (!Global._isTutorialShowing)) {
						if (Global._tooltip_title+Global._tooltip_content==(title+content)) {			// если тултип уже есть
							tooltip_Time = tooltip_Time + Time.deltaTime;				// то добавляем время
							if (tooltip_Time > tooltip_MaxTimer) {						// и если время показа тултипа перешло граничное значение,
								Global._tooltip_is_tooltip = true;							// то тогда разрешаем его отображение
								Global._tooltip_hrect = hrect;
							}
						} 
						else 
						{ 	if (tooltip_Time>0) tooltip_Time=0;
							
							// New text replaces the stored one but does not turn the tooltip on;
							// it shows only after this same text has been hovered longer than
							// tooltip_MaxTimer.
							Global._tooltip_title = title;	
							Global._tooltip_content = content;	
							Global._tooltip_hrect = hrect;
							
						}
					
				}
				
			}
	
			/// <summary>
			/// Registers the tooltip, then, under the same hover conditions, stores an extra bottom
			/// line in Global._tooltip_cooldown. tooltipShowAt prints that line in orange unless
			/// the green flag is set.
			/// </summary>
			private void setTooltipWithCooldownTick (Rect hrect, string title, string content, string coold) {
			
				setTooltip(hrect, title, content);
				if ((hrect.Contains(Global.gmPos)) && (Global._guiLayersPointer_current==Global._guiLayersPointer) && (!Global._isTutorialShowing)) Global._tooltip_cooldown=coold;
				
			}
			
			/// <summary>
			/// Works like the cooldown variant but also sets Global._tooltip_bottom_green so the
			/// bottom line uses the green style.
			/// </summary>
			private void setTooltipWithBottomGreenText (Rect hrect, string title, string content, string bottom) {

				setTooltip(hrect, title, content);
				if ((hrect.Contains(Global.gmPos)) && (Global._guiLayersPointer_current==Global._guiLayersPointer) && (!Global._isTutorialShowing)) {
					Global._tooltip_cooldown=bottom;
					Global._tooltip_bottom_green=true;
				}
				
			}
			
			/// <summary>
			/// The _t variants take a UnityScript Array and only test whether hrect contains
			/// Global.gmPos, skipping the layer and tutorial checks. This one reads slots 1 to 3
			/// and ignores slot 0, while the other _t methods read from slot 0.
			/// </summary>
			public void setTooltipGlobalMap_t (UnityScript.Lang.Array arr) 							{ 
						Rect hrect = (Rect)arr[1];
						string title = (string)arr[2];
						string content = (string)arr[3];
						if (hrect.Contains(Global.gmPos))
						{ Global._tooltip_is_tooltip_small=true;
						  setTooltip_t(new UnityScript.Lang.Array(hrect,title,content)); }}
						  
			/// <summary>
			/// Sets the friends small flag, which tooltipShowAt draws with the same 243x40
			/// title-only layout as the global-map kind.
			/// </summary>
			public void setTooltipSimpleOneLineTooltip_t (UnityScript.Lang.Array arr) 							{ 
						Rect hrect = (Rect)arr[0];
						string title = (string)arr[1];
						string content = (string)arr[2];
						if (hrect.Contains(Global.gmPos))
						{ Global._tooltip_is_tooltip_small_for_friends=true;
						  setTooltip_t(new UnityScript.Lang.Array(hrect,title,content)); }}
						  
			/// <summary>
			/// Uses the same timer logic as setTooltip without the layer and tutorial checks, and
			/// sets GUI.depth to 2 on every call, even when nothing is hovered.
			/// </summary>
			public void setTooltip_t (UnityScript.Lang.Array arr) 							{ 
					Rect hrect = (Rect)arr[0];
					string title = (string)arr[1];
					string content = (string)arr[2];
					GUI.depth = 2;
					
					if ((hrect.Contains(Global.gmPos)))
					{
						if (Global._tooltip_title+Global._tooltip_content==(title+content)) {			// если тултип уже есть
							tooltip_Time = tooltip_Time + Time.deltaTime;				// то добавляем время
							if (tooltip_Time > tooltip_MaxTimer) {						// и если время показа тултипа перешло граничное значение,
								Global._tooltip_is_tooltip = true;							// то тогда разрешаем его отображение
								Global._tooltip_hrect = hrect;
							}
						} 
						else 
						{ 	if (tooltip_Time>0) tooltip_Time=0;
							
							Global._tooltip_title = title;	
							Global._tooltip_content = content;	
							Global._tooltip_hrect = hrect;
							
						}
					}
				
					   }
			/// <summary>
			/// The bottom text is stored only while hovered, after setTooltip_t has handled the
			/// timer.
			/// </summary>
			public void setTooltipWithCooldownTick_t (UnityScript.Lang.Array arr) 							{ 		
					Rect hrect = (Rect)arr[0];
					string title = (string)arr[1];
					string content = (string)arr[2];
					string coold = (string)arr[3];
					setTooltip_t(new UnityScript.Lang.Array(hrect,title,content));
					if (hrect.Contains(Global.gmPos)) Global._tooltip_cooldown=coold;
					}
					
			public void setTooltipWithBottomGreenText_t (UnityScript.Lang.Array arr) 							{ 		
					Rect hrect = (Rect)arr[0];
					string title = (string)arr[1];
					string content = (string)arr[2];
					string bottom = (string)arr[3];
					setTooltip_t(new UnityScript.Lang.Array(hrect,title,content));
					if (hrect.Contains(Global.gmPos)) {
						Global._tooltip_cooldown=bottom;
						Global._tooltip_bottom_green=true;
					}
					}
			
			/// <summary>
			/// The text height at a width of 200 decides how many extra 47-pixel middle rows are
			/// needed beyond a base that fits 121 pixels. For example, hh 200 gives floor(79/47)+1
			/// = 2 and h = 141+2*47 = 235, while hh of 121 or less gives perline 0 and h 141.
			/// </summary>
			public void tooltipShowAt (Rect hrect, string title, string content, string cooldown)
			{ int perline = 0;
				float hh = gstyle_common.f_ar_14_l_wordwrap.CalcHeight(new GUIContent(title+"\n\n"+content),200);
					if (hh>121) perline=(int)(Mathf.Floor((hh-121)/47)+1);
				float h=0;
				// Both small kinds use a fixed 40-pixel height whatever the text length.
				if ((Global._tooltip_is_tooltip_small)||(Global._tooltip_is_tooltip_small_for_friends)) { h =40; }
				else {h = 141+perline*47;}
				
				// The tooltip goes to the right of hrect and h above it. If that would pass the
				// top edge, yy becomes 5; if 235 pixels to the right reach the screen edge, it
				// flips left. For example, hrect (700,300,26,26) on an 800-wide screen gives xx
				// 726, and 961≥800 so xx becomes 465.
				int xx = (int)(hrect.x+hrect.width);
				int yy = (int)hrect.y;
				if (yy-h>=0) yy = (int)(yy-h); else yy = 5;
				if (xx+235>=Screen.width) xx = (int)(hrect.x-235);
				
				// The small kinds show only the title, so content and cooldown are not drawn.
				if (Global._tooltip_is_tooltip_small)
				{ GUI.BeginGroup(new Rect(xx,yy,243,40));
					GUI.Box(new Rect(0,0,243,40),"", gstyle_common._tooltip_globalmap_back);
					GUI.Label(new Rect(0,12,243,40), title, gstyle_common.f_ar_14_c_yellowtitle);
				GUI.EndGroup ();   	 }
					else
				if (Global._tooltip_is_tooltip_small_for_friends)
				{ GUI.BeginGroup(new Rect(xx,yy,243,40));
					GUI.Box(new Rect(0,0,243,40),"", gstyle_common._tooltip_globalmap_back);
					GUI.Label(new Rect(0,12,243,40), title, gstyle_common.f_ar_14_c_yellowtitle);
				GUI.EndGroup ();   	 }
				else
				{
					// The background is built from 47-pixel pieces: the top piece at 0, perline+1
					// middle pieces from 47, and the bottom piece at 94+perline*47, so it ends
					// exactly at h. For perline 2 the middle pieces sit at 47, 94 and 141 and the
					// bottom piece at 188 to 235.
					GUI.BeginGroup(new Rect(xx,yy,230,h));
						GUI.Box(new Rect(0,0,230,47),"", gstyle_common._tooltip_top_back);
						for (int i = 0;i<=perline;i++)
							GUI.Box(new Rect(0,47+(i*47),230,47),"", gstyle_common._tooltip_center_back);
						GUI.Box(new Rect(0,94+(perline*47),230,47),"", gstyle_common._tooltip_bottom_back);
						
						GUI.Label(new Rect(-5,20,240,40), title, gstyle_common.f_ar_16_c_beigetext);
						GUI.Label(new Rect(18,46,200,130+(perline*47)), content, gstyle_common.f_ar_14_l_wordwrap);
						// The bottom line sits 35 pixels above the group's lower edge and is drawn
						// only when cooldown is non-empty.
						if (cooldown!="") GUI.Label(new Rect(18,h-35,200,30), cooldown, (Global._tooltip_bottom_green==false)?gstyle_common.f_ar_14_l_orangeowsimple_ww:gstyle_common.f_ar_14_l_greenowsimple_ww);
					GUI.EndGroup ();
				}	
			}
			
			
			
			
			/// <summary>
			/// Draws one bar for each entry of Global._towers whose table and "go" object exist and
			/// which is alive. Card-based towers other than "tower_trench" get a second bar when
			/// their palingGO holds a living s_CardParams.
			/// </summary>
			private void _some_gui_life_hints () {
				
				foreach (DictionaryEntry tw in Global._towers) {
					
					if ((tw.Value != null)&&((tw.Value as Hashtable)["go"]!=null))
					{
					
						bool isTw = false;
						bool isPal = false;
						GameObject tw_go = (GameObject)(tw.Value as Hashtable)["go"];
						// These defaults are overwritten before use, because bars are drawn only
						// when isTw is set.
						int life_cur = 1;
						int life_max = 100;
						int life_cur_ = 1;
						int life_max_ = 100;
						
						// s_CardParams is checked first, and s_NpcParams is tried only when that
						// check fails, including for a dead card or a trench.
						if (tw_go.GetComponent<s_CardParams>()!=null && !tw_go.GetComponent<s_CardParams>().isDead && tw_go.GetComponent<s_CardParams>().label!="tower_trench") {
							 
							isTw = true;
							
							life_cur = tw_go.GetComponent<s_CardParams>().life_CUR;
							life_max = tw_go.GetComponent<s_CardParams>().life_MAX;
							
							if ((tw_go.GetComponent<s_CardParams>().isPaling==true)&&(tw_go.GetComponent<s_CardParams>().palingGO!=null)&&(tw_go.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>()!=null) && (tw_go.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().isDead!=true)) {
									
									isPal = true;
									
									life_cur_ = tw_go.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR; 
									life_max_ = tw_go.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_MAX;
							
							}
						
						}
						else
							 if (tw_go.GetComponent<s_NpcParams>() != null && !tw_go.GetComponent<s_NpcParams>().isDead) {
									
									isTw = true;
									
									life_cur = tw_go.GetComponent<s_NpcParams>().life_CUR;
									life_max = tw_go.GetComponent<s_NpcParams>().life_MAX;
									
							 }
						
						
						if (isTw) {
						
						// The anchor is 4 units above and 3 along z from the object. The screen y
						// is flipped because screen points start at the bottom left while GUI
						// starts at the top left.
						Vector3 position = Camera.main.WorldToScreenPoint(new Vector3(tw_go.transform.position.x,tw_go.transform.position.y+4,tw_go.transform.position.z+3));
						position.y = Screen.height - position.y;
						
						GUI.BeginGroup(new Rect(position.x-15,position.y-3,30,6));
						
						GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_tlife_back);
						
						GUI.BeginGroup(new Rect(0,0,30,6));
						// The inner group width is life_cur*30/life_max in integer math, so 37 of
						// 100 gives 1110/100 = 11 pixels, and the 30-wide fill box is clipped to
						// that width.
						GUI.BeginGroup(new Rect(0,0,life_cur*30/life_max,6));
						GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_tlife_fill);
						GUI.EndGroup ();
						GUI.EndGroup ();
						
						GUI.EndGroup ();
						
						if (isPal) {
						
						// The palingGO bar sits 6 pixels lower, directly under the tower bar, with
						// its own styles.
						GUI.BeginGroup(new Rect(position.x-15,position.y-3+6,30,6));
						
						GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_plife_back);
						
						GUI.BeginGroup(new Rect(0,0,30,6));
						GUI.BeginGroup(new Rect(0,0,life_cur_*30/life_max_,6));
						GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_plife_fill);
						GUI.EndGroup ();
						GUI.EndGroup ();
						
						GUI.EndGroup ();
						
						}
					}
				}
				}
			}
				
			
			/// <summary>
			/// The first pass sorts every NPC in rows "0" to "4" of Global._mobs into groups. The
			/// status keys "scared", "madness" and "poisoned" are tested in that order, so an NPC
			/// joins only the first one that matches. Otherwise the key is row followed by
			/// cellForward, so row 2 with cellForward 7 gives "27". A cell group stops growing at
			/// 6, so later NPCs on that cell get no bar.
			/// </summary>
			private void _some_gui_life_hints_enemy () {
					
					Hashtable stacks = new Hashtable();
					
					int row;
					Hashtable npcs_hsh;
					GameObject npc_go;
					string row_number;
					for (row = 0; row<5; row++) { 
						npcs_hsh = Global._mobs[row.ToString()] as Hashtable;
						foreach (DictionaryEntry npc in npcs_hsh) {
						npc_go = (GameObject)(npc.Value as Hashtable)["go"];
						row_number = npc_go.GetComponent<s_NpcParams>().row+""+npc_go.GetComponent<s_NpcParams>().cellForward;
						
						if (npc_go.GetComponent<s_NpcParams>().isScared==true) {
							if (stacks.ContainsKey("scared")) (stacks["scared"] as UnityScript.Lang.Array).Push(npc_go); else stacks.Add("scared", new UnityScript.Lang.Array(npc_go));
						}
						else
						if (npc_go.GetComponent<s_NpcParams>().isMadness==true) {
							if (stacks.ContainsKey("madness")) (stacks["madness"] as UnityScript.Lang.Array).Push(npc_go); else stacks.Add("madness", new UnityScript.Lang.Array(npc_go));
						}
						else
						if (npc_go.GetComponent<s_NpcParams>().isPoisoned==true) {
							if (stacks.ContainsKey("poisoned")) (stacks["poisoned"] as UnityScript.Lang.Array).Push(npc_go); else stacks.Add("poisoned", new UnityScript.Lang.Array(npc_go));
						}
						else
						{
							if (stacks.ContainsKey(row_number)) { // maximum of 6
								if ((stacks[row_number] as UnityScript.Lang.Array).length<6)
									(stacks[row_number] as UnityScript.Lang.Array).Push(npc_go);
							}
							else 
							stacks.Add(row_number, new UnityScript.Lang.Array(npc_go));
						}
						
						
						}
					}
					
					// In the second pass, k is the slot index within the group and counts every
					// entry, including skipped dead ones, so each NPC keeps its slot.
					foreach (DictionaryEntry group in stacks) {
					
						UnityScript.Lang.Array npcsInGroup = group.Value as UnityScript.Lang.Array;
						int k=0;
						foreach (GameObject npcGO in npcsInGroup) {
							if (npcGO!=null && npcGO.GetComponent<s_NpcParams>()!=null && !npcGO.GetComponent<s_NpcParams>().isDead) {
							int life_cur = 1;
							int life_max = 100;
							life_cur = npcGO.GetComponent<s_NpcParams>().life_CUR; 
							life_max = npcGO.GetComponent<s_NpcParams>().life_MAX;
							
							row = npcGO.GetComponent<s_NpcParams>().row;
							// The icon size comes from Global._effsIconsSizes, looked up by the
							// NPC's row.
							Vector2 effIconSize = (Vector2)Global._effsIconsSizes[row]; 
							
							Vector3 position = Camera.main.WorldToScreenPoint(new Vector3(npcGO.transform.position.x,npcGO.transform.position.y+4,npcGO.transform.position.z+3));
							position.y = Screen.height - position.y;
							Vector2 position2 = new Vector2(0,0);
							// Only cell groups use offsets: an entry of Global._lifeHintsPositions
							// is picked by group size minus one and then by slot k. For example,
							// three NPCs on one cell use the three offsets in entry 2. Status
							// groups keep a zero offset, so each bar sits at its own NPC's anchor.
							if ((string)group.Key!="scared" && (string)group.Key!="madness" && (string)group.Key!="poisoned") {
							position2 = (Vector2)(Global._lifeHintsPositions[npcsInGroup.length-1] as UnityScript.Lang.Array)[k]; }
							
							if ((string)group.Key=="madness") {
							// The status icon is centred on the anchor, with its bottom 9 pixels
							// below it, or 10 for row 4. The image name adds the row number to the
							// effect prefix.
							GUI.Box(new Rect(position.x-(effIconSize.x/2),position2.y + position.y-effIconSize.y+((row!=4)?9:10),effIconSize.x,effIconSize.y),"",Global.getCommonImgStyle("efficon_mad"+row,(int)effIconSize.x,(int)effIconSize.y));
							} else if ((string)group.Key=="scared") {
							GUI.Box(new Rect(position.x-(effIconSize.x/2),position2.y + position.y-effIconSize.y+((row!=4)?9:10),effIconSize.x,effIconSize.y),"",Global.getCommonImgStyle("efficon_error"+row,(int)effIconSize.x,(int)effIconSize.y));
							} else if ((string)group.Key=="poisoned") {
							GUI.Box(new Rect(position.x-(effIconSize.x/2),position2.y + position.y-effIconSize.y+((row!=4)?9:10),effIconSize.x,effIconSize.y),"",Global.getCommonImgStyle("efficon_poison"+row,(int)effIconSize.x,(int)effIconSize.y));
							}
						
							// This is the same clipped integer-width bar as for towers, using the
							// enemy styles and moved by the slot offset.
							GUI.BeginGroup(new Rect(position2.x +position.x-15,position2.y + position.y-3,30,6));
							
							GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_elife_back);
							
							GUI.BeginGroup(new Rect(0,0,30,6));
							GUI.BeginGroup(new Rect(0,0,life_cur*30/life_max,6));
							GUI.Box(new Rect(0,0,30,6),"", gstyle_common.rw_rbf_elife_fill);
							GUI.EndGroup ();
							GUI.EndGroup ();
							
							GUI.EndGroup ();						
							
							
							}
						// k is incremented for every entry, drawn or not.
						k++;
						}
					}
				
				
			}
	}
