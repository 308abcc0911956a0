/*
 * Routes commands from the game controller to the specific behaviour script on a card or NPC
 * GameObject. Each public method reads a text label from the object's s_CardParams or s_NpcParams
 * component and compares it against a fixed chain of string literals. On a match it fetches the
 * component type tied to that label and calls the matching command on it. The class has no fields,
 * so the methods share no state and can be called in any order; all they need comes from the
 * passed GameObject. A label missing from a method's chain produces no call, and each method lists
 * its own set of labels, so a label one command handles may be ignored by another.
 */
using UnityEngine;

/// <summary>
/// None of the methods touch this component's own GameObject; each one acts only on the GameObject
/// passed in as its argument.
/// </summary>
[System.Serializable]
public class c_GameController_CardClassDistribution : MonoBehaviour{
 /// <summary>
 /// The constructor body is empty and the class keeps no state, so nothing has to be initialised
 /// before any dispatcher is called.
 /// </summary>
 public c_GameController_CardClassDistribution(){}
 
  /// <summary>
  /// Forwards the StopBeAutomaticBoy command to the behaviour script on a card or NPC. It looks
  /// first for s_CardParams and only then for s_NpcParams, so an object carrying both is handled
  /// purely as a card. An object with neither component, or whose label is in neither chain, is
  /// left untouched. For a listed label the object must also carry the component type named in that
  /// branch, since the cast result is used without a null check.
  /// </summary>
  public virtual  void c_GameController_CardClassDistribution_command_StopBeAutomaticBoy(GameObject someCardGO)
 {
  // GetComponent returns a Component, and Unity's implicit bool conversion makes this test false
  // when the component is absent or destroyed, which lets control fall through to the NPC check
  // below.
  if(someCardGO.GetComponent(typeof(s_CardParams))){
  // Labels are compared with == (ordinal, case-sensitive) from top to bottom, and the first match
  // wins; a null label matches no literal and nothing is called. For example, "tower_radar" fails
  // the first twelve comparisons and matches the thirteenth. That branch and the
  // "tower_missiletower" branch look up their method by name through reflection and Invoke it with
  // no arguments, so renaming those methods on their classes only shows up at run time, when
  // GetMethod returns null.
  var cardName = ((s_CardParams)someCardGO.GetComponent(typeof(s_CardParams))).label;
//БАШНИ
  if(cardName == "managenerator"){((s_AI_tower_ManaGenerator)(someCardGO.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_command_StopBeAutomaticBoy();}
 else if(cardName == "lodgemunchkins"){((s_AI_tower_LodgeMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_LodgeMunchkins)))).s_AI_tower_LodgeMunchkins_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_lasergun"){((s_AI_tower_rw_LaserGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_LaserGun)))).s_AI_tower_LaserGun_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_machinegun"){((s_AI_tower_rw_MachineGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MachineGun)))).s_AI_tower_MachineGun_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_flamethrower"){((s_AI_tower_rw_FlameThrower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_concretebunker"){((s_AI_tower_rw_ConcreteBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_ConcreteBunker)))).s_AI_tower_ConcreteBunker_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_earthenbunker"){((s_AI_tower_rw_EarthenBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EarthenBunker)))).s_AI_tower_EarthenBunker_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_bigobstacle"){((s_AI_tower_rw_BigObstacle)(someCardGO.GetComponent(typeof(s_AI_tower_rw_BigObstacle)))).s_AI_tower_BigObstacle_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_fortifiedbunker"){((s_AI_tower_rw_FortifiedBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FortifiedBunker)))).s_AI_tower_FortifiedBunker_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_plasmagun"){((s_AI_tower_rw_PlasmaGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaGun)))).s_AI_tower_PlasmaGun_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_demotivator"){((s_AI_tower_rw_Demotivator)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Demotivator)))).s_AI_tower_Demotivator_command_StopBeAutomaticBoy();}
 else if(cardName == "tower_missiletower"){typeof(s_AI_tower_rw_MissileTower).GetMethod("s_AI_tower_MissileTower_command_StopBeAutomaticBoy").Invoke(someCardGO.GetComponent(typeof(s_AI_tower_rw_MissileTower)), null);}
 else if(cardName == "tower_radar"){typeof(s_AI_tower_rw_Radar).GetMethod("s_AI_tower_Radar_command_StopBeAutomaticBoy").Invoke(someCardGO.GetComponent(typeof(s_AI_tower_rw_Radar)), null);}
  else if(cardName == "trap_emittingdot"){((s_AI_tower_rw_EmittingDot)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EmittingDot)))).s_AI_tower_EmittingDot_command_StopBeAutomaticBoy();}
 else if(cardName == "trap_hedgehog"){((s_AI_tower_rw_HedgeHog)(someCardGO.GetComponent(typeof(s_AI_tower_rw_HedgeHog)))).s_AI_tower_HedgeHog_command_StopBeAutomaticBoy();}
 else if(cardName == "trap_mine"){((s_AI_tower_rw_Mine)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Mine)))).s_AI_tower_Mine_command_StopBeAutomaticBoy();}
 else if(cardName == "trap_minestretching"){((s_AI_tower_rw_MineStretching)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MineStretching)))).s_AI_tower_MineStretching_command_StopBeAutomaticBoy();}
 else if(cardName == "trap_nitrogenbomb"){((s_AI_tower_rw_NitrogenBomb)(someCardGO.GetComponent(typeof(s_AI_tower_rw_NitrogenBomb)))).s_AI_tower_NitrogenBomb_command_StopBeAutomaticBoy();}
 else if(cardName == "trap_plasmareactor"){((s_AI_tower_rw_PlasmaReactor)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaReactor)))).s_AI_tower_PlasmaReactor_command_StopBeAutomaticBoy();}  
  }else if(someCardGO.GetComponent(typeof(s_NpcParams))){
  // Reached only when s_CardParams is absent. NPC labels all carry the "towernpc_" prefix and call
  // methods named s_AI_npc_..._command_StopBeAutomaticBoy on components named
  // s_AI_towernpc_rw_.... A card label placed on s_NpcParams would match nothing here.
  var cardName1 = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
//NPC
 if(cardName1 == "towernpc_infantryman"){((s_AI_towernpc_rw_InfantryMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan)))).s_AI_npc_InfantryMan_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_battletank"){((s_AI_towernpc_rw_BattleTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank)))).s_AI_npc_BattleTank_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_lighttank"){((s_AI_towernpc_rw_LightTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank)))).s_AI_npc_LightTank_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_paratrooper"){((s_AI_towernpc_rw_Paratrooper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_Paratrooper)))).s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_hedgehopper"){((s_AI_towernpc_rw_HedgeHopper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)))).s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_flamethrowerman"){((s_AI_towernpc_rw_FlameThrowerMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan)))).s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_droidhunter"){((s_AI_towernpc_rw_DroidHunter)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_DroidHunter)))).s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_walkingtank"){((s_AI_towernpc_rw_WalkingTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_WalkingTank)))).s_AI_npc_WalkingTank_command_StopBeAutomaticBoy();}
 else if(cardName1 == "towernpc_bigdestroyer"){((s_AI_towernpc_rw_BigDestroyer)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BigDestroyer)))).s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy();}
  }
 }
 
  /// <summary>
  /// Sends the BeginBeAutomaticBoy command and mirrors the Stop dispatcher: the same card-then-NPC
  /// precedence, and the same need for the branch's component to exist. Its card chain differs from
  /// the Stop chain. "lodgemunchkins" is not listed, so that card gets no Begin call. The missile
  /// tower and radar are called through a direct cast rather than through reflection.
  /// </summary>
  public virtual  void c_GameController_CardClassDistribution_command_BeginBeAutomaticBoy(GameObject someCardGO)
 {
  if(someCardGO.GetComponent(typeof(s_CardParams))){
  var cardName = ((s_CardParams)someCardGO.GetComponent(typeof(s_CardParams))).label;
 // "trap_mine" further down matches an empty branch. The label is recognised, which ends the
 // chain, but no component is fetched and no method runs, so a mine object does not even need
 // s_AI_tower_rw_Mine for this call.
 if(cardName == "managenerator"){((s_AI_tower_ManaGenerator)(someCardGO.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_lasergun"){((s_AI_tower_rw_LaserGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_LaserGun)))).s_AI_tower_LaserGun_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_machinegun"){((s_AI_tower_rw_MachineGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MachineGun)))).s_AI_tower_MachineGun_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_flamethrower"){((s_AI_tower_rw_FlameThrower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_concretebunker"){((s_AI_tower_rw_ConcreteBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_ConcreteBunker)))).s_AI_tower_ConcreteBunker_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_earthenbunker"){((s_AI_tower_rw_EarthenBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EarthenBunker)))).s_AI_tower_EarthenBunker_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_bigobstacle"){((s_AI_tower_rw_BigObstacle)(someCardGO.GetComponent(typeof(s_AI_tower_rw_BigObstacle)))).s_AI_tower_BigObstacle_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_fortifiedbunker"){((s_AI_tower_rw_FortifiedBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FortifiedBunker)))).s_AI_tower_FortifiedBunker_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_plasmagun"){((s_AI_tower_rw_PlasmaGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaGun)))).s_AI_tower_PlasmaGun_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_demotivator"){((s_AI_tower_rw_Demotivator)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Demotivator)))).s_AI_tower_Demotivator_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_missiletower"){((s_AI_tower_rw_MissileTower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MissileTower)))).s_AI_tower_MissileTower_command_BeginBeAutomaticBoy();}
 else if(cardName == "tower_radar"){((s_AI_tower_rw_Radar)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Radar)))).s_AI_tower_Radar_command_BeginBeAutomaticBoy();}
  else if(cardName == "trap_emittingdot"){((s_AI_tower_rw_EmittingDot)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EmittingDot)))).s_AI_tower_EmittingDot_command_BeginBeAutomaticBoy();}
 else if(cardName == "trap_hedgehog"){((s_AI_tower_rw_HedgeHog)(someCardGO.GetComponent(typeof(s_AI_tower_rw_HedgeHog)))).s_AI_tower_HedgeHog_command_BeginBeAutomaticBoy();}
 else if(cardName == "trap_mine"){}
 else if(cardName == "trap_minestretching"){((s_AI_tower_rw_MineStretching)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MineStretching)))).s_AI_tower_MineStretching_command_BeginBeAutomaticBoy();}
 else if(cardName == "trap_nitrogenbomb"){((s_AI_tower_rw_NitrogenBomb)(someCardGO.GetComponent(typeof(s_AI_tower_rw_NitrogenBomb)))).s_AI_tower_NitrogenBomb_command_BeginBeAutomaticBoy();}
 else if(cardName == "trap_plasmareactor"){((s_AI_tower_rw_PlasmaReactor)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaReactor)))).s_AI_tower_PlasmaReactor_command_BeginBeAutomaticBoy();}  
  }else if(someCardGO.GetComponent(typeof(s_NpcParams))){
  var cardName1 = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
 // Same nine NPC labels, in the same order, as the Stop dispatcher, each calling its type's Begin
 // command.
 if(cardName1 == "towernpc_infantryman"){((s_AI_towernpc_rw_InfantryMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan)))).s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_battletank"){((s_AI_towernpc_rw_BattleTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank)))).s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_lighttank"){((s_AI_towernpc_rw_LightTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank)))).s_AI_npc_LightTank_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_paratrooper"){((s_AI_towernpc_rw_Paratrooper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_Paratrooper)))).s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_hedgehopper"){((s_AI_towernpc_rw_HedgeHopper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)))).s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_flamethrowerman"){((s_AI_towernpc_rw_FlameThrowerMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan)))).s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_droidhunter"){((s_AI_towernpc_rw_DroidHunter)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_DroidHunter)))).s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_walkingtank"){((s_AI_towernpc_rw_WalkingTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_WalkingTank)))).s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();}
 else if(cardName1 == "towernpc_bigdestroyer"){((s_AI_towernpc_rw_BigDestroyer)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BigDestroyer)))).s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy();}
  }
 }
 
   /// <summary>
   /// Sends the BrakeBuilding command to a card's component. Unlike the Stop and Begin dispatchers
   /// it has no presence check and no NPC fallback. The object must carry s_CardParams, because the
   /// label is read straight off the cast result. NPC objects are handled by the separate
   /// BrakeTowerNpcBuilding method. A label matching nothing produces no call.
   /// </summary>
   public virtual  void c_GameController_CardClassDistribution_command_BrakeBuilding(GameObject someCardGO)
 {
  // Besides the mine pair noted below, "tower_flamethrower" and "flamethrower" are also two labels
  // resolving to one component type, s_AI_tower_rw_FlameThrower, so either label reaches the same
  // BrakeBuilding method. Since every literal is distinct, branch order only changes how many
  // comparisons run before a match, not which branch runs.
  var cardName = ((s_CardParams)someCardGO.GetComponent(typeof(s_CardParams))).label;
 // This chain covers both the "tower_"/"trap_" labels and the unprefixed labels such as "balista"
 // or "catapult". "mine" and "trap_mine" are different labels that resolve to the same component
 // type, s_AI_tower_rw_Mine.
 if(cardName == "managenerator"){((s_AI_tower_ManaGenerator)(someCardGO.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_command_BrakeBuilding();}
 else if(cardName == "lodgemunchkins"){((s_AI_tower_LodgeMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_LodgeMunchkins)))).s_AI_tower_LodgeMunchkins_command_BrakeBuilding();}
 else if(cardName == "tower_lasergun"){((s_AI_tower_rw_LaserGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_LaserGun)))).s_AI_tower_LaserGun_command_BrakeBuilding();}
 else if(cardName == "tower_machinegun"){((s_AI_tower_rw_MachineGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MachineGun)))).s_AI_tower_MachineGun_command_BrakeBuilding();}
 else if(cardName == "tower_flamethrower"){((s_AI_tower_rw_FlameThrower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_command_BrakeBuilding();}
 else if(cardName == "tower_concretebunker"){((s_AI_tower_rw_ConcreteBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_ConcreteBunker)))).s_AI_tower_ConcreteBunker_command_BrakeBuilding();}
 else if(cardName == "tower_earthenbunker"){((s_AI_tower_rw_EarthenBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EarthenBunker)))).s_AI_tower_EarthenBunker_command_BrakeBuilding();}
 else if(cardName == "tower_bigobstacle"){((s_AI_tower_rw_BigObstacle)(someCardGO.GetComponent(typeof(s_AI_tower_rw_BigObstacle)))).s_AI_tower_BigObstacle_command_BrakeBuilding();}
 else if(cardName == "tower_fortifiedbunker"){((s_AI_tower_rw_FortifiedBunker)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FortifiedBunker)))).s_AI_tower_FortifiedBunker_command_BrakeBuilding();}
 else if(cardName == "tower_plasmagun"){((s_AI_tower_rw_PlasmaGun)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaGun)))).s_AI_tower_PlasmaGun_command_BrakeBuilding();}
 else if(cardName == "tower_demotivator"){((s_AI_tower_rw_Demotivator)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Demotivator)))).s_AI_tower_Demotivator_command_BrakeBuilding();}
 else if(cardName == "tower_missiletower"){((s_AI_tower_rw_MissileTower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MissileTower)))).s_AI_tower_MissileTower_command_BrakeBuilding();}
 else if(cardName == "tower_radar"){((s_AI_tower_rw_Radar)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Radar)))).s_AI_tower_Radar_command_BrakeBuilding();}
 else if(cardName == "trap_emittingdot"){((s_AI_tower_rw_EmittingDot)(someCardGO.GetComponent(typeof(s_AI_tower_rw_EmittingDot)))).s_AI_tower_EmittingDot_command_BrakeBuilding();}
 else if(cardName == "trap_hedgehog"){((s_AI_tower_rw_HedgeHog)(someCardGO.GetComponent(typeof(s_AI_tower_rw_HedgeHog)))).s_AI_tower_HedgeHog_command_BrakeBuilding();}
 else if(cardName == "trap_mine"){((s_AI_tower_rw_Mine)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Mine)))).s_AI_tower_Mine_command_BrakeBuilding();}
 else if(cardName == "trap_minestretching"){((s_AI_tower_rw_MineStretching)(someCardGO.GetComponent(typeof(s_AI_tower_rw_MineStretching)))).s_AI_tower_MineStretching_command_BrakeBuilding();}
 else if(cardName == "trap_plasmareactor"){((s_AI_tower_rw_PlasmaReactor)(someCardGO.GetComponent(typeof(s_AI_tower_rw_PlasmaReactor)))).s_AI_tower_PlasmaReactor_command_BrakeBuilding();}
 else if(cardName == "trap_nitrogenbomb"){((s_AI_tower_rw_NitrogenBomb)(someCardGO.GetComponent(typeof(s_AI_tower_rw_NitrogenBomb)))).s_AI_tower_NitrogenBomb_command_BrakeBuilding();}
 else if(cardName == "towermunchkins"){((s_AI_tower_TowerMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_TowerMunchkins)))).s_AI_tower_TowerMunchkins_command_BrakeBuilding();}
 else if(cardName == "icetowermunchkins"){((s_AI_tower_IcetowerMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_IcetowerMunchkins)))).s_AI_tower_IcetowerMunchkins_command_BrakeBuilding();}
 else if(cardName == "balista"){((s_AI_tower_Balista)(someCardGO.GetComponent(typeof(s_AI_tower_Balista)))).s_AI_tower_Balista_command_BrakeBuilding();}
 else if(cardName == "mine"){((s_AI_tower_rw_Mine)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Mine)))).s_AI_tower_Mine_command_BrakeBuilding();}
 else if(cardName == "scaredowl"){((s_AI_tower_ScaredOwl)(someCardGO.GetComponent(typeof(s_AI_tower_ScaredOwl)))).s_AI_tower_ScaredOwl_command_BrakeBuilding();}
 else if(cardName == "flamethrower"){((s_AI_tower_rw_FlameThrower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_command_BrakeBuilding();}
 else if(cardName == "poppylawn"){((s_AI_tower_PoppyLawn)(someCardGO.GetComponent(typeof(s_AI_tower_PoppyLawn)))).s_AI_tower_PoppyLawn_command_BrakeBuilding();}
 else if(cardName == "spike"){((s_AI_tower_Spike)(someCardGO.GetComponent(typeof(s_AI_tower_Spike)))).s_AI_tower_Spike_command_BrakeBuilding();}
 else if(cardName == "simplewall"){((s_AI_tower_SimpleWall)(someCardGO.GetComponent(typeof(s_AI_tower_SimpleWall)))).s_AI_tower_SimpleWall_command_BrakeBuilding();}
 else if(cardName == "superwall"){((s_AI_tower_SuperWall)(someCardGO.GetComponent(typeof(s_AI_tower_SuperWall)))).s_AI_tower_SuperWall_command_BrakeBuilding();}
 else if(cardName == "kustarium"){((s_AI_tower_Kustarium)(someCardGO.GetComponent(typeof(s_AI_tower_Kustarium)))).s_AI_tower_Kustarium_command_BrakeBuilding();}
 else if(cardName == "forpost"){((s_AI_tower_Forpost)(someCardGO.GetComponent(typeof(s_AI_tower_Forpost)))).s_AI_tower_Forpost_command_BrakeBuilding();}
 else if(cardName == "startower"){((s_AI_tower_StarTower)(someCardGO.GetComponent(typeof(s_AI_tower_StarTower)))).s_AI_tower_StarTower_command_BrakeBuilding();}
 else if(cardName == "multiarrow"){((s_AI_tower_MultiArrow)(someCardGO.GetComponent(typeof(s_AI_tower_MultiArrow)))).s_AI_tower_MultiArrow_command_BrakeBuilding();}
 else if(cardName == "catapult"){((s_AI_tower_Catapult)(someCardGO.GetComponent(typeof(s_AI_tower_Catapult)))).s_AI_tower_Catapult_command_BrakeBuilding();}

  }
  
    /// <summary>
    /// NPC counterpart of BrakeBuilding, keyed by the s_NpcParams label. The object must carry
    /// s_NpcParams, since its label is read without a check, and must also carry the component
    /// named in the matching branch.
    /// </summary>
    public virtual  void c_GameController_CardClassDistribution_command_BrakeTowerNpcBuilding(GameObject someCardGO)
 {
  var cardName = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
 // Unlike the Stop and Begin NPC chains, every branch here calls a method with the one shared name
 // s_AI_tower_command_BrakeBuilding, each on its own component type. The casts still differ, so a
 // new NPC type needs its own branch even though the method name repeats.
 if(cardName == "towernpc_infantryman"){((s_AI_towernpc_rw_InfantryMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_battletank"){((s_AI_towernpc_rw_BattleTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_lighttank"){((s_AI_towernpc_rw_LightTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_paratrooper"){((s_AI_towernpc_rw_Paratrooper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_Paratrooper)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_hedgehopper"){((s_AI_towernpc_rw_HedgeHopper)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_flamethrowerman"){((s_AI_towernpc_rw_FlameThrowerMan)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_droidhunter"){((s_AI_towernpc_rw_DroidHunter)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_DroidHunter)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_walkingtank"){((s_AI_towernpc_rw_WalkingTank)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_WalkingTank)))).s_AI_tower_command_BrakeBuilding();}
 else if(cardName == "towernpc_bigdestroyer"){((s_AI_towernpc_rw_BigDestroyer)(someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BigDestroyer)))).s_AI_tower_command_BrakeBuilding();}
  }
  
  /// <summary>
  /// Applies the magical-barrier spell to one building. A null argument makes the method do
  /// nothing. A non-null object must carry s_CardParams, whose label is fetched afresh for each
  /// comparison until one matches. Only unprefixed labels are listed, so "tower_" and "trap_" cards
  /// get no spell call, and neither do labels such as "spike", "mine" or "kustarium".
  /// </summary>
  public virtual  void c_GameController_CardClassDistribution_command_SPELL_spellmagicalbarrier(GameObject towergo)
 {
  // This unbraced if takes the whole following if-else chain as its single statement, which is
  // what makes the null check cover every branch. For example, with "balista" the label is fetched
  // five times: it fails on "lodgemunchkins", "towermunchkins", "managenerator" and
  // "icetowermunchkins", then matches and calls s_AI_tower_Balista's barrier method.
  if(towergo != null)
 if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "lodgemunchkins"){((s_AI_tower_LodgeMunchkins)(towergo.GetComponent(typeof(s_AI_tower_LodgeMunchkins)))).s_AI_tower_LodgeMunchkins_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "towermunchkins"){((s_AI_tower_TowerMunchkins)(towergo.GetComponent(typeof(s_AI_tower_TowerMunchkins)))).s_AI_tower_TowerMunchkins_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "managenerator"){((s_AI_tower_ManaGenerator)(towergo.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "icetowermunchkins"){((s_AI_tower_IcetowerMunchkins)(towergo.GetComponent(typeof(s_AI_tower_IcetowerMunchkins)))).s_AI_tower_IcetowerMunchkins_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "balista"){((s_AI_tower_Balista)(towergo.GetComponent(typeof(s_AI_tower_Balista)))).s_AI_tower_Balista_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "scaredowl"){((s_AI_tower_ScaredOwl)(towergo.GetComponent(typeof(s_AI_tower_ScaredOwl)))).s_AI_tower_ScaredOwl_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "flamethrower"){((s_AI_tower_rw_FlameThrower)(towergo.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "simplewall"){((s_AI_tower_SimpleWall)(towergo.GetComponent(typeof(s_AI_tower_SimpleWall)))).s_AI_tower_SimpleWall_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "superwall"){((s_AI_tower_SuperWall)(towergo.GetComponent(typeof(s_AI_tower_SuperWall)))).s_AI_tower_SuperWall_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "forpost"){((s_AI_tower_Forpost)(towergo.GetComponent(typeof(s_AI_tower_Forpost)))).s_AI_tower_Forpost_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "startower"){((s_AI_tower_StarTower)(towergo.GetComponent(typeof(s_AI_tower_StarTower)))).s_AI_tower_StarTower_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "multiarrow"){((s_AI_tower_MultiArrow)(towergo.GetComponent(typeof(s_AI_tower_MultiArrow)))).s_AI_tower_MultiArrow_SPELL_spellmagicalbarrier();}
else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "catapult"){((s_AI_tower_Catapult)(towergo.GetComponent(typeof(s_AI_tower_Catapult)))).s_AI_tower_Catapult_SPELL_spellmagicalbarrier();}
  }
  
   /// <summary>
   /// Call-to-arms counterpart of the barrier dispatcher, with the same null guard and repeated
   /// label lookups but a different label set. "spike" is handled here but not by the barrier
   /// spell. "scaredowl", "simplewall" and "superwall" are handled by the barrier spell but not
   /// here.
   /// </summary>
   public virtual  void c_GameController_CardClassDistribution_command_SPELL_spellcalltoarms(GameObject towergo)
 {
     // As in the barrier method, this if governs the entire if-else chain that follows, so putting
     // any statement between the check and the chain would leave the chain unguarded against a
     // null argument.
     if(towergo != null)
 if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "lodgemunchkins"){((s_AI_tower_LodgeMunchkins)(towergo.GetComponent(typeof(s_AI_tower_LodgeMunchkins)))).s_AI_tower_LodgeMunchkins_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "towermunchkins"){((s_AI_tower_TowerMunchkins)(towergo.GetComponent(typeof(s_AI_tower_TowerMunchkins)))).s_AI_tower_TowerMunchkins_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "managenerator"){((s_AI_tower_ManaGenerator)(towergo.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "icetowermunchkins"){((s_AI_tower_IcetowerMunchkins)(towergo.GetComponent(typeof(s_AI_tower_IcetowerMunchkins)))).s_AI_tower_IcetowerMunchkins_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "balista"){((s_AI_tower_Balista)(towergo.GetComponent(typeof(s_AI_tower_Balista)))).s_AI_tower_Balista_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "flamethrower"){((s_AI_tower_rw_FlameThrower)(towergo.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "spike"){((s_AI_tower_Spike)(towergo.GetComponent(typeof(s_AI_tower_Spike)))).s_AI_tower_Spike_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "forpost"){((s_AI_tower_Forpost)(towergo.GetComponent(typeof(s_AI_tower_Forpost)))).s_AI_tower_Forpost_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "startower"){((s_AI_tower_StarTower)(towergo.GetComponent(typeof(s_AI_tower_StarTower)))).s_AI_tower_StarTower_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "multiarrow"){((s_AI_tower_MultiArrow)(towergo.GetComponent(typeof(s_AI_tower_MultiArrow)))).s_AI_tower_MultiArrow_SPELL_spellcalltoarms();}
 else if(((s_CardParams)towergo.GetComponent(typeof(s_CardParams))).label == "catapult"){((s_AI_tower_Catapult)(towergo.GetComponent(typeof(s_AI_tower_Catapult)))).s_AI_tower_Catapult_SPELL_spellcalltoarms();}
  }

  /// <summary>
  /// Delivers the GotMonkey command to a building's component, keyed by the s_CardParams label.
  /// There is no null or presence check, so the object must be non-null and must carry
  /// s_CardParams. Only unprefixed labels appear. A "trap_mine" card therefore reaches no GotMonkey
  /// call while "mine" does, and likewise "tower_flamethrower" gets none while "flamethrower" does.
  /// </summary>
  public virtual  void c_GameController_CardClassDistribution_command_GotMonkey(GameObject someCardGO)
 {
  var cardName = ((s_CardParams)someCardGO.GetComponent(typeof(s_CardParams))).label;

 // The labels here are exactly the barrier spell's set plus "mine". Labels such as "spike",
 // "poppylawn" and "kustarium" fall through with no call.
 if(cardName == "managenerator"){((s_AI_tower_ManaGenerator)(someCardGO.GetComponent(typeof(s_AI_tower_ManaGenerator)))).s_AI_tower_ManaGenerator_command_GotMonkey();}
 else if(cardName == "lodgemunchkins"){((s_AI_tower_LodgeMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_LodgeMunchkins)))).s_AI_tower_LodgeMunchkins_command_GotMonkey();}
 else if(cardName == "towermunchkins"){((s_AI_tower_TowerMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_TowerMunchkins)))).s_AI_tower_TowerMunchkins_command_GotMonkey();}
 else if(cardName == "icetowermunchkins"){((s_AI_tower_IcetowerMunchkins)(someCardGO.GetComponent(typeof(s_AI_tower_IcetowerMunchkins)))).s_AI_tower_IcetowerMunchkins_command_GotMonkey();}
 else if(cardName == "balista"){((s_AI_tower_Balista)(someCardGO.GetComponent(typeof(s_AI_tower_Balista)))).s_AI_tower_Balista_command_GotMonkey();}
 else if(cardName == "scaredowl"){((s_AI_tower_ScaredOwl)(someCardGO.GetComponent(typeof(s_AI_tower_ScaredOwl)))).s_AI_tower_ScaredOwl_command_GotMonkey();}
 else if(cardName == "flamethrower"){((s_AI_tower_rw_FlameThrower)(someCardGO.GetComponent(typeof(s_AI_tower_rw_FlameThrower)))).s_AI_tower_FlameThrower_command_GotMonkey();}
 else if(cardName == "simplewall"){((s_AI_tower_SimpleWall)(someCardGO.GetComponent(typeof(s_AI_tower_SimpleWall)))).s_AI_tower_SimpleWall_command_GotMonkey();}
 else if(cardName == "superwall"){((s_AI_tower_SuperWall)(someCardGO.GetComponent(typeof(s_AI_tower_SuperWall)))).s_AI_tower_SuperWall_command_GotMonkey();}
 else if(cardName == "mine"){((s_AI_tower_rw_Mine)(someCardGO.GetComponent(typeof(s_AI_tower_rw_Mine)))).s_AI_tower_Mine_command_GotMonkey();}
 else if(cardName == "forpost"){((s_AI_tower_Forpost)(someCardGO.GetComponent(typeof(s_AI_tower_Forpost)))).s_AI_tower_Forpost_command_GotMonkey();}
 else if(cardName == "startower"){((s_AI_tower_StarTower)(someCardGO.GetComponent(typeof(s_AI_tower_StarTower)))).s_AI_tower_StarTower_command_GotMonkey();}
 else if(cardName == "multiarrow"){((s_AI_tower_MultiArrow)(someCardGO.GetComponent(typeof(s_AI_tower_MultiArrow)))).s_AI_tower_MultiArrow_command_GotMonkey();}
 else if(cardName == "catapult"){((s_AI_tower_Catapult)(someCardGO.GetComponent(typeof(s_AI_tower_Catapult)))).s_AI_tower_Catapult_command_GotMonkey();}
  }
}
