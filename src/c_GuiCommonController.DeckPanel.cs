/*
 * Draws two IMGUI panels: the battle deck strip along the bottom-left of the screen and the shop
 * panel at the bottom-right. The deck strip walks Global._battleDeck and draws each card's icon,
 * tooltip and price. In a real battle it also draws the affordability and cooldown overlays and a
 * select button that fills the shared Global selected-card fields or sends a spell message over
 * Global.globalBus. Outside a real battle, clicking a card removes it from the deck and can start
 * level-0 tutorial prompts. Per-card state kept in the card Hashtables ("brightflag",
 * "brighthelper") lasts across frames, and every GUI.BeginGroup must be matched by a GUI.EndGroup.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

public partial class c_GuiCommonController : MonoBehaviour {
   
   private void showBattleDeckPanelAndShopButton(bool isRealBattle){

      // The outer group is 94 pixels tall and anchored to the bottom edge, so every Rect inside it
      // is relative to that corner.
      GUI.BeginGroup(new Rect(0,Screen.height - 94,650,94));

      int deckSize = Global._battleDeck.length;

      // The background width grows by 57 pixels per slot (339 for 5, 396 for 6, up to 624 for 10),
      // which matches the 57-pixel card column used below. Slot counts under 5 use the 5-slot art,
      // and counts over 10 use the 10-slot art.
      if(Global._systemSLOTS <= 5){
         GUI.Box(new Rect(0,0,339,94),string.Empty,gstyle_common.rw_rbf_deck_back_05);
      }
      else if(Global._systemSLOTS == 6){
         GUI.Box(new Rect(0,0,396,94),string.Empty,gstyle_common.rw_rbf_deck_back_06);      
      }
      else if(Global._systemSLOTS == 7){
         GUI.Box(new Rect(0,0,453,94),string.Empty,gstyle_common.rw_rbf_deck_back_07);      
      }
      else if(Global._systemSLOTS == 8){
         GUI.Box(new Rect(0,0,510,94),string.Empty,gstyle_common.rw_rbf_deck_back_08);      
      }
      else if(Global._systemSLOTS == 9){
         GUI.Box(new Rect(0,0,567,94),string.Empty,gstyle_common.rw_rbf_deck_back_09);      
      }
      else if(Global._systemSLOTS >= 10){
         GUI.Box(new Rect(0,0,624,94),string.Empty,gstyle_common.rw_rbf_deck_back_10);      
      }

      // This inner group shifts the cards by (10,12), and the tooltip rectangle below repeats that
      // offset in screen coordinates.
      GUI.BeginGroup(new Rect(10,12,650,94));
      int i = 0;
      foreach(Hashtable one in Global._battleDeck){
         int currentCardsNum = 0;
         if(Global._system_cardsnum.ContainsKey(one["type"])){
            currentCardsNum = (int)Global._system_cardsnum[one["type"]];
         }
         // Picks the icon prefix from "cardtype": "spell" and "unit" get their own prefixes, and
         // any other value falls through to the tower prefix.
         string cardIcon = object.Equals(one["cardtype"], "spell") ? "spells_icons_" + one["type"] : (object.Equals(one["cardtype"], "unit") ? "npc_icons_" + one["type"] : "towers_icons_" + one["type"]);
         // The money key is "unit:<type>" when "pricetype" is "unit". Otherwise the "pricetype"
         // string is used as the key as is.
         int moneyLeft = Global._get_count_of_money_by_type(object.Equals(one["pricetype"], "unit") ? (one["pricetype"] + ":" + one["type"]) : (string)one["pricetype"]);
         // Mana cost is stored as a string and parsed with int.Parse each time it is used, so a
         // non-numeric value throws.
         string cardManacost = (string)one["manacost"];
      
         // Each card gets its own 57-pixel column, indexed by i, which is incremented only at the
         // end of the loop body.
         GUI.BeginGroup(new Rect(i*57,0,57,82));
            GUI.Box(new Rect(0,0,56,56),string.Empty,Global.getCommonIconStyle(cardIcon,56));

            string cooldownstring = "";
            if(int.Parse((string)one["currentcooldown"]) > 0){
               cooldownstring = "Recovery in " + one["currentcooldown"] + "seconds.";
            }

            // The tooltip rectangle is given in screen coordinates, rebuilt from the group
            // offsets: x = 10 + i*57 and y = Screen.height - 94 + 12. The description gets two
            // extra line breaks only when a cooldown message follows.
            setTooltipWithCooldownTick(new Rect((10 + i*57),(Screen.height - 94 + 12 + 0),56,56),(string)one["cname"],one["descr"] + ((cooldownstring != string.Empty) ? "\n\n" : string.Empty),cooldownstring);
            
            GUI.Box(new Rect(0,59,56,22),string.Empty,Global._shop_get_card_price_style(one,gstyle_common,true));
            // Cards priced in units show how many of that unit are left. Other cards show their
            // mana cost, drawn in red when Global._system_manacount is below it.
            if(object.Equals(one["pricetype"], "unit")){
               GUI.Label(new Rect(-2,63,60,25),Global._makeShortDigitAll(moneyLeft),gstyle_common.f_ar_12_c_green); 
            }
            else{
               GUI.Label(new Rect(7,63,60,25),Global._makeShortDigitAll(int.Parse(cardManacost)),Global._system_manacount < int.Parse(cardManacost) ? gstyle_common.f_ar_12_c_red : gstyle_common.f_ar_12_c_yellowtitle);
            }

            if(isRealBattle){

               // The card is drawn disabled when its unit stock is used up, when there is not
               // enough mana, or when no battle is running. In those cases there is no button, so
               // it cannot be selected.
               if((object.Equals(one["pricetype"], "unit") && moneyLeft <= 0) || (!object.Equals(one["pricetype"], "unit") && Global._system_manacount < int.Parse((string)one["manacost"])) || !Global._isBattleGoingRightNow ){
                  GUI.Box(new Rect(4,4,48,48),string.Empty,gstyle_common.rw_rbf_card_nomoney);
                  // Marks the card as having been disabled, so the flash animation is restarted
                  // once the card becomes usable again.
                  one["brightflag"] = true;
                  if(int.Parse((string)one["currentcooldown"]) > 0){
                     float x = 4;
                     float y = 4;
                     float w = 48;
                     float h = 48.0f;
                     // The cooldown overlay is clipped to 48 * currentcooldown / cooldown pixels,
                     // floored. For example, 3 of 10 seconds left gives 14.4, so a 14-pixel slice
                     // shows, and it shrinks to nothing as the cooldown counts down.
                     float allHeight = (h * int.Parse((string)one["currentcooldown"]));
                     GUI.BeginGroup(new Rect(x,y,w,Mathf.FloorToInt(allHeight/int.Parse((string)one["cooldown"]))));
                     GUI.Box(new Rect(0,0,48,48),string.Empty,gstyle_common.rw_rbf_card_cooldown);
                     GUI.EndGroup();
                  }
               }
               else if(int.Parse((string)one["currentcooldown"]) <= 0){
                  // The flash state is reset only on the frame where the cooldown is exactly 0 and
                  // the card was flagged as disabled, so the animation plays again from the start.
                  if(int.Parse((string)one["currentcooldown"]) == 0 && (one["brightflag"] is bool && (bool)one["brightflag"])){
                     one["brighthelper"] = Vector2.zero;
                     one["brightflag"] = false;
                  }
                  // GUIAniTexture returns the updated animation state, which is stored back for
                  // the next frame. The unboxing cast requires "brighthelper" to already hold a
                  // Vector2.
                  one["brighthelper"] = Global.GUIAniTexture(new Rect(4,4,48,48),gstyle_common.rw_rbf_card_anim_flash.normal.background,15,5,0.07f,(Vector2)one["brighthelper"],true);

                  // The click is ignored unless a battle is running, even though the button is
                  // drawn.
                  if(GUI.Button(new Rect(4,4,48,48),string.Empty,gstyle_common.rw_rbf_card_btn_hover) && Global._isBattleGoingRightNow){
                     Global._playUI("sound_ui_card_select");
                     // Clicking the card that is already selected toggles it off. This clears
                     // every selection flag, destroys both cursor objects and returns the cursor
                     // to "select".
                     if(object.Equals(Global._selectedCardName, one["type"])){
                              Debug.Log("FURURU!");
                              Global._isCurrentSelectedCardCatapult = false;
                              Object.DestroyImmediate(Global._currentSelectedCardCatapultCursorGO);

                              Global._isCurrentSelectedCard = false;
                              Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                              Object.Destroy(Global._currentSelectedCardCursorGO);
                              Global._currentSelectedCardHashtable = null;
                              Global._isSpellFiredWithOffsetByRow = false;
                              Global._isSpellFiredWithOffsetByCell = false;

                              Global._selectedCardName = string.Empty;
                              Global._GAME_CURSOR = "select";
                     }
                     else{
                        // Any previous selection is cleared first, so only one set of cursor
                        // objects exists at a time.
                        Global._isCurrentSelectedCardCatapult = false;
                        Object.DestroyImmediate(Global._currentSelectedCardCatapultCursorGO);

                        Global._isCurrentSelectedCard = false;
                        Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                        Object.Destroy(Global._currentSelectedCardCursorGO);
                        Global._currentSelectedCardHashtable = null;
                        Global._isSpellFiredWithOffsetByRow = false;
                        Global._isSpellFiredWithOffsetByCell = false;
                        

                        Global._GAME_CURSOR = "select";
                        // Towers and units both load prefabs with the "towers_cursor_" prefixes,
                        // keyed by the card type, and record Time.time as the moment of selection.
                        if(object.Equals(one["cardtype"], "tower")){
                           Global._currentSelectedCardHashtable = one;
                           Global._currentSelectedCardCursorGO = (GameObject)Object.Instantiate(Global.gass.Load("towers_cursor_" + one["type"]),Vector3.zero,Quaternion.identity);
                           Global._currentSelectedCardCursorTransparentGO = (GameObject)Object.Instantiate(Global.gass.Load("towers_cursor_transparent_" + one["type"]),Vector3.zero,Quaternion.identity);
                           Global._isCurrentSelectedCard = true;
                           Global._currentSelectedCardTime = Time.time;
                        }
                        else if(object.Equals(one["cardtype"], "unit")){
                           Global._currentSelectedCardHashtable = one;
                           Global._currentSelectedCardCursorGO = (GameObject)Object.Instantiate(Global.gass.Load("towers_cursor_" + one["type"]),Vector3.zero,Quaternion.identity);
                           Global._currentSelectedCardCursorTransparentGO = (GameObject)Object.Instantiate(Global.gass.Load("towers_cursor_transparent_" + one["type"]),Vector3.zero,Quaternion.identity);                       
                           Global._isCurrentSelectedCard = true;
                           Global._currentSelectedCardTime = Time.time;
                        }
                        else if(object.Equals(one["cardtype"], "spell")){
                           // Spells create no cursor here; the card Hashtable is handed to the
                           // spell handler through a message.
                           Global.globalBus.SendMessage("c_GameController_BattleSpells_command_SPELL",one);
                        }
                        // The name is set for every card type, so a second click on the same card
                        // goes down the toggle-off branch.
                        Global._selectedCardName = (string)one["type"];
                     }

                     // Each tutorial hint is shown at most once, guarded by its own Global flag.
                     // Three spell types are excluded from the spell hint. This check also runs
                     // after a toggle-off click.
                     if(object.Equals(one["cardtype"], "spell") && !Global._isTutorial_hasUsedSpell
                        && !object.Equals(one["type"], "spellfreezing") && !object.Equals(one["type"], "spellmagicalbarrier")  && !object.Equals(one["type"], "spellcalltoarms")){
                        Global._isTutorial_hasUsedSpell = true;
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                        {"text","Select a target for the super-attack!"},
                                        {"vposition",Screen.height/4 - 84},
                                        {"dark",false},
                                        {"autoNextByTimer",true},
                                        {"autoNextByTimerCount",4.0f},
                                        {"callbackfunc",
                                          (System.Action)(() =>{
                                                   // The callback hides the hint and then asks for
                                                   // tutorial progress to be saved.
                                                   Global.globalBus.SendMessage("gui_command_HideTutorial");
                                                   Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
                                           })
                                        }
                                      });
                     }
                     else if(isThisTrap(one) && !Global._isTutorial_hasUsedTrap){
                        Global._isTutorial_hasUsedTrap = true;
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                        {"text","Select a position to set the trap!"},
                                        {"vposition",Screen.height/4 - 84},
                                        {"dark",false},
                                        {"autoNextByTimer",true},
                                        {"autoNextByTimerCount",4.0f},
                                        {"callbackfunc",
                                          (System.Action)(() =>{
                                                   Global.globalBus.SendMessage("gui_command_HideTutorial");
                                                   Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
                                           })
                                        }
                                      });
                     }
                     else if(object.Equals(one["type"], "tower_bigobstacle") && !Global._isTutorial_hasUsedWall){
                        Global._isTutorial_hasUsedWall = true;
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                        {"text","Select a position to set the Dragon's teeth!"},
                                        {"vposition",Screen.height/4 - 84},
                                        {"dark",false},
                                        {"autoNextByTimer",true},
                                        {"autoNextByTimerCount",4.0f},
                                        {"callbackfunc",
                                          (System.Action)(() =>{
                                                   Global.globalBus.SendMessage("gui_command_HideTutorial");
                                                   Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
                                           })
                                        }
                                      });
                     }
                     
                  }

               }
               else{
                  // This branch is reached when the card is affordable but still cooling down, and
                  // it draws the same clipped overlay as above.
                  float x = 4;
                  float y = 4;
                  float w = 48;
                  float h = 48.0f;
                  float allHeight = (h * int.Parse((string)one["currentcooldown"]));
                  GUI.BeginGroup(new Rect(x,y,w,Mathf.FloorToInt(allHeight/int.Parse((string)one["cooldown"]))));

                  GUI.Box(new Rect(0,0,48,48),string.Empty,gstyle_common.rw_rbf_card_cooldown);

                  GUI.EndGroup();
               }

               // Draws the card's sub-icon in the bottom-left corner of the icon, whichever branch
               // ran.
               GUI.Box(new Rect(0,40,16,16),string.Empty,Global._cardtypesubicon(one));
            }
            else{
               // Outside a real battle, clicking a card asks the game controller to remove it from
               // the deck.
               if(GUI.Button(new Rect(4,4,48,48),string.Empty,gstyle_common.rw_rbf_card_btn_hover)){
                  Global._playUI("sound_ui_card_unselect");
                  Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard",one);
                  // At user level 0, removing one of two specific cards starts a prompt asking the
                  // player to put it back.
                  if(Global._userLevel == 0){
                     if(object.Equals(one["type"], "managenerator")){
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                        {"isSelect",true},
                                        {"selectPos",new Vector2(68,Screen.height/2 - 265 + 15*5 + 8)},
                                        {"tutorialPos","bottom"},
                                        {"text","Click on a card to add it to the deck."},
                                        {"callBack",
                                          (System.Action)(() =>{

                                                  // When the first prompt completes, the callback adds
                                                  // managenerator back from the full card list.
                                                  foreach(Hashtable one2 in Global._battleDeckWithAllCards){
                                                     if(object.Equals(one2["type"], "managenerator")){
                                                        Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard",one2);
                                                     }
                                                  }
                                                  // If tower_lasergun is still in the deck, the second
                                                  // prompt is skipped.
                                                  foreach(Hashtable one2 in Global._battleDeck){
                                                     if(object.Equals(one2["type"], "tower_lasergun")){
                                                        return;
                                                     }
                                                  }
                                              
                                                   Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                                                             {"isSelect",true},
                                                                             {"selectPos",new Vector2(343,Screen.height/2 - 265 + 15*5 + 8)},
                                                                             {"tutorialPos","bottom"},
                                                                             {"text","Click on a card to add it to the deck."},
                                                                             {"callBack",(System.Action)(() =>{
                                                                                Global.globalBus.SendMessage("c_GameController_Battle_command_letsetTowerToDeckFromTutorial");
                                                        })}
                                                   });
                           })}
                        });

                     }
                     // Removing tower_lasergun at level 0 prompts the player to re-add it. The
                     // callback asks the game controller to put the tower back.
                     if(object.Equals(one["type"], "tower_lasergun")){
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial",new Hash(){
                                                  {"isSelect",true},
                                                  {"selectPos",new Vector2(343,Screen.height/2 - 265 + 15*5 + 8)},
                                                  {"tutorialPos","bottom"},
                                                  {"text","Click on a card to add it to the deck."},
                                                  {"callBack",(System.Action)(() =>{
                                                     Global.globalBus.SendMessage("c_GameController_Battle_command_letsetTowerToDeckFromTutorial");
                                                      })}
                        });
                     }
                  }
               }
               GUI.Box(new Rect(0,40,16,16),string.Empty,Global._cardtypesubicon(one));         
            }
         // Closes the per-card group. The next two EndGroup calls close the inner offset group and
         // the outer bottom-anchored group, in that order.
         GUI.EndGroup();
         i++;
      }
      GUI.EndGroup();
      GUI.EndGroup();
   }
   
   /// <summary>
   /// Returns true only for a non-null card whose "type" is one of five trap types. A null card
   /// returns false.
   /// </summary>
   private bool isThisTrap(Hashtable one){
      return !( one == null || (!object.Equals(one["type"], "bomb") 
               && !object.Equals(one["type"], "mine") 
               && !object.Equals(one["type"], "poppylawn") 
               && !object.Equals(one["type"], "spike")
               && !object.Equals(one["type"], "kustarium"))) ? true : false;
   }
   
   /// <summary>
   /// Returns true only for a non-null card whose "type" is in this list of 19 types, which
   /// includes the "tower_"-prefixed types.
   /// </summary>
   private bool isThisBattleTower(Hashtable one){
      return !( one == null || (!object.Equals(one["type"], "lodgemunchkins") 
               && !object.Equals(one["type"], "tower_lasergun") 
               && !object.Equals(one["type"], "tower_machinegun")
               && !object.Equals(one["type"], "tower_flamethrower")
               && !object.Equals(one["type"], "tower_concretebunker")
               && !object.Equals(one["type"], "tower_earthenbunker")
               && !object.Equals(one["type"], "tower_bigobstacle")
               && !object.Equals(one["type"], "tower_fortifiedbunker")
               && !object.Equals(one["type"], "tower_plasmagun")
               && !object.Equals(one["type"], "tower_trench")
               && !object.Equals(one["type"], "tower_demotivator")
               && !object.Equals(one["type"], "icetowermunchkins")
               && !object.Equals(one["type"], "towermunchkins")
               && !object.Equals(one["type"], "balista")
               && !object.Equals(one["type"], "catapult")
               && !object.Equals(one["type"], "flamethrower")
               && !object.Equals(one["type"], "forpost")
               && !object.Equals(one["type"], "startower")
               && !object.Equals(one["type"], "multiarrow"))) ? true : false;

   }

   /// <summary>
   /// Scans the whole deck and returns true only when it finds both a managenerator card and at
   /// least one card that isThisBattleTower accepts. An empty deck returns false.
   /// </summary>
   private bool weHaveManageneratorAndBattleTowerInDeck(){
      bool minegen = false;
      bool battletwr = false;
      foreach(Hashtable one in Global._battleDeck){
         if(!battletwr && isThisBattleTower(one)) battletwr = true;
         if(!minegen && object.Equals(one["type"], "managenerator")) minegen = true;
      }
      
      return (minegen && battletwr ? true : false);
   }
   
   /// <summary>
   /// Draws the 128x233 shop panel anchored to the bottom-right corner, with the utility buttons
   /// and a shop button that switches the interface to "Shop".
   /// </summary>
   private void gui_common_shoppanel(){

      GUI.BeginGroup(new Rect(Screen.width - 128,Screen.height - 233,128,233));
         GUI.Box(new Rect(0,0,128,233),string.Empty,gstyle_common.rw_gmf_right_background);

         // The utility buttons are drawn inside this group, so their coordinates are relative to
         // the panel.
         gui_common_utilitybtn();


         GUI.Label(new Rect(19,210,128,25),"Shop",gstyle_common.f_ar_16_c_yellowtitle);
         if(GUI.Button(new Rect(57,151,52,52),string.Empty,gstyle_common.rw_gmf_shop_button)){
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface","Shop");
         }
         // The tooltip rectangle is given in screen coordinates, so it adds the panel's screen
         // offset to the button's position inside the group.
         setTooltip(new Rect(Screen.width - 128 + 57,Screen.height - 233 + 151,52,52),"Shop","In the shop you can purchase new types of units, towers, traps and super-attacks.");
      
      GUI.EndGroup();
   }
   
}
