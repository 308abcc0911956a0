/*
 * Draws two immediate-mode GUI screens for the shared GUI controller, so both methods must be
 * called during an OnGUI pass. The first draws the credits screen: tiled backgrounds, a column of
 * text moved by a global vertical offset, and a Close button that hands control back to the Base
 * interface through the global message bus. The second runs each pass over a global table of mana
 * drops, each a Hashtable of state. It eases each drop's fade and offsets, projects the drop from
 * world to GUI coordinates, and draws it. A drop is collected when the pointer covers it or its
 * button is clicked, but the count only grows when the stored signature of the current count still
 * matches.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class c_GuiCommonController : MonoBehaviour 
{
	void showCreditsGraphicFace ()
	{
		    GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
				// Integer division plus one, so a partly covered right edge still gets a tile: a
				// width of 1280 gives 2 + 1 = 3 tiles, covering 1518 px.
				var ccols = Mathf.FloorToInt(Screen.width/506)+1;
				// A height of 720 gives 2 rows. The zero guards only matter for a screen shorter
				// than one tile, because ccols is at least 1 after the +1 above.
				var crows = Mathf.FloorToInt(Screen.height/337);if(crows==0)crows=1;if(ccols==0)ccols = 1;
				// The bottom row is anchored to the screen's lower edge.
				for(var col = 0;col<ccols;col++)GUI.Box(new Rect(col*506,Screen.height-337,506,337),string.Empty,gstyle_common.crf_back_bottom);
				// Upper rows stack upward from the bottom row. At a height of 720, row 0 starts at
				// 720 - 674 = 46 and row 1 at -291, so the top of the screen is covered.
				for(var crow = 0;crow<crows;crow++){for(var cvar = 0;cvar<ccols;cvar++)GUI.Box(new Rect(cvar*506,Screen.height-337*(2+crow) ,506,337),string.Empty,gstyle_common.crf_back_top);};
				// The text column is 760 wide and centred. It is cut off 80 px above the bottom so
				// scrolling text stays clear of the Close button panel.
				GUI.BeginGroup(new Rect(Screen.width/2-380,0,760,Screen.height-80));
					// The whole text block moves by Global._creditRotatorY. The group is 1700 tall
					// so that the last label, ending near 1690, is not clipped.
					GUI.BeginGroup(new Rect(0,Global._creditRotatorY,760,1700));
						// Labels sit at fixed y values: entries in a section are 30 apart and
						// sections 50 apart. Inserting an entry means shifting every later y and
						// perhaps the 1700 group height.
						GUI.Label(new Rect(0, 0, 760, 40),"EVRIVIA STUDIOS",gstyle_common.f_ar_18_c_yellowtitle);
						GUI.Label(new Rect(0, 50, 760, 40),"Project manager:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 80, 760, 40),"Alex Morgan",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 130, 760, 40),"Creative director:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 160, 760, 40),"Dana Ortiz",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 210, 760, 40),"Game Design:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 240, 760, 40),"Alex Morgan",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 270, 760, 40),"Chris Baker",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 320, 760, 40),"Programming:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 350, 760, 40),"Sam Fletcher",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 380, 760, 40),"Pat Hollis",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 410, 760, 40),"Alex Morgan",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 460, 760, 40),"Script & Texts:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 490, 760, 40),"Alex Morgan",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 540, 760, 40),"Lead artist:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 570, 760, 40),"Dana Ortiz",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 620, 760, 40),"Concept art:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 650, 760, 40),"Robin Vance",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 680, 760, 40),"Dana Ortiz",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 710, 760, 40),"Kim Lorne",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 740, 760, 40),"Jordan Reese",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 790, 760, 40),"3D graphics:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 820, 760, 40),"Kim Lorne",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 850, 760, 40),"Terry Walsh",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 880, 760, 40),"Jordan Reese",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 910, 760, 40),"Casey Brandt",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 940, 760, 40),"Lee Harmon",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 970, 760, 40),"Drew Calder",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1020, 760, 40),"2D-графика:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1050, 760, 40),"Kim Lorne",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1080, 760, 40),"Dana Ortiz",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1110, 760, 40),"Quinn Ashby",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1140, 760, 40),"Jordan Reese",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1170, 760, 40),"Robin Vance",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1220, 760, 40),"Level design:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1250, 760, 40),"Alex Morgan",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1300, 760, 40),"Interface design:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1330, 760, 40),"Robin Vance",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1380, 760, 40),"Sound:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1410, 760, 40),"Jesse Thorne",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1460, 760, 40),"Special thanks to:",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1490, 760, 40),"Riley Stone",gstyle_common.f_ar_18_c_beigelist);
						GUI.Label(new Rect(0, 1540, 760, 40),"COPYRIGHT",gstyle_common.f_ar_18_c_yellowtitle);
						// This label is 120 tall so its three lines fit.
						GUI.Label(new Rect(0, 1590, 760, 120),"«Robo Wars» © 2014 EvriVia Studios.\n"+
																"«EvriVia Studios», «Robo Wars»  is a registered trademark of EvriVia Studios.\n"+
																"All rights reserved.",gstyle_common.f_ar_14_c_yellowtitle);
						GUI.Label(new Rect(0, 1650, 760, 40),"Used Unity 3D engine. © 2005-2012 Unity Technologies.",gstyle_common.f_ar_14_c_yellowtitle);
					GUI.EndGroup();
				GUI.EndGroup();
				// This thin strip is drawn after the text, so scrolling text passes under it at
				// the top edge.
				for(var col = 0;col<ccols;col++)GUI.Box(new Rect(col*506,0,506,33),string.Empty,gstyle_common.crf_back_top_textalpha);
				// The button panel is 287 wide and centred by subtracting about half its width.
				GUI.BeginGroup(new Rect(Screen.width/2-143,Screen.height-64,287,52));
					GUI.Box(new Rect(0,0,287,52),string.Empty,gstyle_common.crf_back_under_button); 
					// Closing plays the click, closes the interface, stops the rotation, sends
					// false to the music handler and finally asks for the Base interface.
					if(GUI.Button(new Rect(85,4,115,43),string.Empty,gstyle_common.rw_button_normal)){
						Global._playUI("sound_ui_click");
						Global._gui_CloseInterface();
						Global._is_CreditRotating = false;
						Global.globalBus.SendMessage("_playMainMenuMusic",false);
						Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface","Base");
					}
					// The button has no content of its own, so this caption is drawn over it
					// afterwards.
					GUI.Label(new Rect(85,12,115,43),"Close",gstyle_common.f_ar_21_c_brownbutton);
				GUI.EndGroup();
			GUI.EndGroup();

	}
	/// <summary>
	/// Runs once per GUI pass. It mutates each drop's Hashtable in place, so the animation state
	/// carries over from one pass to the next.
	/// </summary>
	private void manaFellOffFromManageneraor ()
	{
		// Casting to IEnumerable yields DictionaryEntry items. Only the inner Hashtables are
		// written during the loop, never the outer table.
		foreach(DictionaryEntry cii in (IEnumerable)Global._managenerator_manaproduct ){
			var manaDrop = cii.Value as Hashtable;
			// Collected drops stay in the table with isExists false and are skipped from then on.
			if(RuntimeServices.ToBool(manaDrop["isExists"])){
				// Fade eases toward 0 or toward 1 at speed 0.4. If both flags are set, both
				// updates run in that order.
				if(RuntimeServices.ToBool(manaDrop["fadeout"]))
					manaDrop["fade"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle(manaDrop["fade"]),0,0.4f);
				if(RuntimeServices.ToBool(manaDrop["fadein"]))
					manaDrop["fade"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle(manaDrop["fade"]),1,0.4f);
				var dropPos = (Vector3)manaDrop["pos"];
				// The projected point is 2 units above the drop. GUI y runs top-down, so the
				// screen y is flipped on the next line.
				var screenPos = Camera.main.WorldToScreenPoint(new Vector3(dropPos.x,dropPos.y+2,dropPos.z));
				screenPos.y = Screen.height - screenPos.y;
				// The horizontal offset eases toward the drop's own xshiftdestination at speed 1.
				manaDrop["xshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle(manaDrop["xshift"]),RuntimeServices.UnboxSingle(manaDrop["xshiftdestination"]),1);
				// While up is set, yshift rises toward -30, and up is cleared once it reaches -28.
				// After that it eases down to 30 if mrow equals the string "4", and to 70
				// otherwise. Nothing here sets up again.
				if(RuntimeServices.ToBool(manaDrop["up"])){
					manaDrop["yshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle(manaDrop["yshift"]),-30,3);
					if(RuntimeServices.UnboxSingle(manaDrop["yshift"])<=-28)manaDrop["up"] = false;
				}else
					manaDrop["yshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle(manaDrop["yshift"]),object.Equals(manaDrop["mrow"],"4")?30:70,1);
				var xshift = RuntimeServices.UnboxSingle(manaDrop["xshift"]);
				var yshift = RuntimeServices.UnboxSingle(manaDrop["yshift"]);
				// Hovering alone collects a drop while no tutorial is showing. The hit box is 105
				// square, 5 px wider than the drawing group below.
				if(Global._isTutorialShowing == false)if(new Rect(screenPos.x-30+xshift,screenPos.y-30+yshift,105,105).Contains(Global.gmPos)){
					manaDrop["isExists"] = false;
					// The drop is already marked gone before this check. On a signature mismatch,
					// break ends the whole loop, so no mana is added and later drops are not drawn
					// this pass.
					if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana",Global._system_manacount.ToString())) {
						// The value is parsed from its string form. int.Parse throws on text that
						// is not an integer.
						Global._system_manacount += int.Parse(manaDrop["value"].ToString());
						Global._generateSecuritySignings("bmana",Global._system_manacount.ToString());
					} else break;
					Global._playSound(Global._walkerCamera,"sound_ui_takemana");
				}
				GUI.BeginGroup(new Rect(screenPos.x-30+xshift,screenPos.y-30+yshift,100,100));
					// animnum picks one of three 7×7 frame sheets at 0.1 s per frame. The returned
					// vector is stored back so the next pass continues the sequence.
					if(object.Equals(manaDrop["animnum"],"begin"))
						manaDrop["animvector"]= Global.GUIAniTexture(new Rect(0,0,105,105),gstyle_common.rw_rbf_anim_res_begin.normal.background, 7,7,0.1f,(Vector2)manaDrop["animvector"],true);
					else if(object.Equals(manaDrop["animnum"],"repeat"))
						manaDrop["animvector"]= Global.GUIAniTexture(new Rect(0,0,105,105),gstyle_common.rw_rbf_anim_res_repeat.normal.background, 7,7,0.1f,(Vector2)manaDrop["animvector"],false);
					else if(object.Equals(manaDrop["animnum"],"finish"))
						manaDrop["animvector"]= Global.GUIAniTexture(new Rect(0,0,105,105),gstyle_common.rw_rbf_anim_res_finish.normal.background, 7,7,0.1f,(Vector2)manaDrop["animvector"],true);
					// The colour is saved and the alpha changed only while fading, then restored
					// after the icon so later GUI calls are not tinted.
					var prevColor = GUI.color;
					if(RuntimeServices.ToBool(manaDrop["fadeout"]) || RuntimeServices.ToBool(manaDrop["fadein"])){
						var col = GUI.color;col.a = RuntimeServices.UnboxSingle(manaDrop["fade"]);GUI.color = col;
					}
					GUI.Box(new Rect(18,18,58,58),string.Empty,Global.getCommonIconStyleNoSqare("resources_energy_drop",58,58));
					GUI.color = prevColor;
					// A click takes the same path as hovering, and also records the time in
					// Global._someManaHasClickedTime.
					if(GUI.Button(new Rect(0,0,100,100),string.Empty,gstyle_common.emptystyle)){ 
						Global._someManaHasClickedTime = Time.time;
						manaDrop["isExists"] = false;
						if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana",Global._system_manacount.ToString())) {
							Global._system_manacount += int.Parse(manaDrop["value"].ToString());
							Global._generateSecuritySignings("bmana",Global._system_manacount.ToString());
						} else break;
						Global._playSound(Global._walkerCamera,"sound_ui_takemana");
					}
				GUI.EndGroup();
				// At user level 0, until the tutorial flag is set, this message is sent on every
				// pass for each visible drop. It passes the drop itself and a circular highlight
				// 42 px up and left of the drop's position. Both callbacks are empty.
				if(Global._userLevel==0 && !Global._isTutorialManaHasTaken){
					Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hashtable(){
							{"text","Collect neonium to build and repair towers."},
							{"vposition",Screen.height/4-84},
							{"dark",true},
							{"callbackfuncarr",new UnityScript.Lang.Array((IEnumerable)new Hashtable[]{manaDrop})},
							{"callbackfunc",new Action<UnityScript.Lang.Array>((arr)=>{})},
							{"click",new UnityScript.Lang.Array((IEnumerable)new Hashtable[]{new Hashtable(){
								{"rect",new Rect()},
								{"shape","circle_drop"},
								{"position",new Vector2(screenPos.x-42+xshift,screenPos.y-42+yshift)},
								{"guiunderfunc",new Action(()=>{})}
							}})}
						});
				}
				// This second trigger repeats the same tutorial while mana is under 50 and the
				// check flag is set at level 0.
				if(Global._system_manacount<50 && Global._isTutorialManaHasTakenForCheck && Global._userLevel==0){
					Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hashtable(){
							{"text","Collect neonium to build and repair towers."},
							{"vposition",Screen.height/4-84},
							{"dark",true},
							{"callbackfuncarr",new UnityScript.Lang.Array((IEnumerable)new Hashtable[]{manaDrop})},
							{"callbackfunc",new Action<UnityScript.Lang.Array>((arr)=>{})},
							{"click",new UnityScript.Lang.Array((IEnumerable)new Hashtable[]{new Hashtable(){
								{"rect",new Rect()},
								{"shape","circle_drop"},
								{"position",new Vector2(screenPos.x-42+xshift,screenPos.y-42+yshift)},
								{"guiunderfunc",new Action(()=>{})}
							}})}
						});
				}
			}
		}
	}
}
