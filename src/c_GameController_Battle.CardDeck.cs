/*
 * Builds the full catalogue of 33 battle cards as Boo hashes of string-valued fields and stores
 * them as an array in Global._battleDeckWithAllCards. A second pass then overlays mana cost and
 * cooldown from Global._configBUILDS, and for spells any existing field from Global._configSPELLS.
 * It also copies overridden mana costs into the matching entry of Global._fullCardsMapForLibrary.
 * A last pass gives every card its initial brighthelper and brightflag values. Each call builds
 * new hashes and replaces the previous deck, so per-card state such as currentcooldown starts
 * again at "0".
 */
using System;
using UnityScript.Lang;
using Boo.Lang;
public partial class c_GameController_Battle : global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Fills Global._battleDeckWithAllCards with fresh card hashes. Values read from
    /// Global._system_AVAIBLE_CARDS and the config tables are taken at the moment of the call, so
    /// the method must run after those globals are set up.
    /// </summary>
    public virtual void generateAllCardsBattleDeck()
    {
        // The size matches the 33 cards assigned below, at indices 0 through 32. Adding a card
        // means enlarging this array and using the next free index. A slot left unassigned stays
        // null, and the later foreach over the deck would pass that null to its first field
        // lookup.
        global::Boo.Lang.Hash[] allCards = new global::Boo.Lang.Hash[33];

        // Every card uses the same keys: lvlopen, avaible, manacost, type, cooldown,
        // currentcooldown, cardtype, pricetype, cname, descr and shoptype. All the literal values
        // are strings. The "type" value is also the key into Global._system_AVAIBLE_CARDS and the
        // prefix of the config paths looked up below.
        global::Boo.Lang.Hash reactor = new global::Boo.Lang.Hash();
        reactor.Add("lvlopen", "1");
        // Only this field is not a literal. It holds whatever Global._system_AVAIBLE_CARDS maps to
        // this card type at the time of the call.
        reactor.Add("avaible", Global._system_AVAIBLE_CARDS["managenerator"]);
        reactor.Add("manacost", "25");
        reactor.Add("type", "managenerator");
        reactor.Add("cooldown", "10");
        // Every card begins with currentcooldown "0". Because the method rebuilds the hashes,
        // calling it again resets this field.
        reactor.Add("currentcooldown", "0");
        reactor.Add("cardtype", "tower");
        reactor.Add("pricetype", "tower");
        reactor.Add("cname", "Neonium reactor");
        reactor.Add("descr", "The reactor produces neonium for the needs of your troops.");
        reactor.Add("shoptype", "towers");
        allCards[0] = reactor;

        // The cards are listed in non-decreasing order of lvlopen, from 1 up to 35 for the last
        // card. Two cards can share a level, as here with the reactor.
        global::Boo.Lang.Hash laserGun = new global::Boo.Lang.Hash();
        laserGun.Add("lvlopen", "1");
        laserGun.Add("avaible", Global._system_AVAIBLE_CARDS["tower_lasergun"]);
        laserGun.Add("manacost", "50");
        laserGun.Add("type", "tower_lasergun");
        laserGun.Add("cooldown", "10");
        laserGun.Add("currentcooldown", "0");
        laserGun.Add("cardtype", "tower");
        laserGun.Add("pricetype", "tower");
        laserGun.Add("cname", "Laser Gun");
        laserGun.Add("descr", "Inflicts damage to the enemy force and slows their movement on the battlefield.");
        laserGun.Add("shoptype", "towers");
        allCards[1] = laserGun;

        // This is the first unit card. Unit cards have cardtype and pricetype "unit" and shoptype
        // "army". Several units use a manacost of "1" or "0", and the config overlay below may
        // replace these values.
        global::Boo.Lang.Hash infantryman = new global::Boo.Lang.Hash();
        infantryman.Add("lvlopen", "2");
        infantryman.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_infantryman"]);
        infantryman.Add("manacost", "1");
        infantryman.Add("type", "towernpc_infantryman");
        infantryman.Add("cooldown", "30");
        infantryman.Add("currentcooldown", "0");
        infantryman.Add("cardtype", "unit");
        infantryman.Add("pricetype", "unit");
        infantryman.Add("cname", "Infantry");
        infantryman.Add("descr", "Brave soldiers that attack the enemy with their automatic weapons.");
        infantryman.Add("shoptype", "army");
        allCards[2] = infantryman;

        // This is the first spell card. Spells carry the extra keys damagemin, damagemax and
        // duration. Only keys that already exist on a spell's hash can be overridden from
        // Global._configSPELLS in the second pass, so a new tunable spell field must be added here
        // first.
        global::Boo.Lang.Hash plasmaBeam = new global::Boo.Lang.Hash();
        plasmaBeam.Add("lvlopen", "3");
        plasmaBeam.Add("avaible", Global._system_AVAIBLE_CARDS["spell_plasmabeam"]);
        plasmaBeam.Add("manacost", "30");
        plasmaBeam.Add("type", "spell_plasmabeam");
        plasmaBeam.Add("cooldown", "30");
        plasmaBeam.Add("currentcooldown", "0");
        plasmaBeam.Add("cardtype", "spell");
        plasmaBeam.Add("pricetype", "spell");
        plasmaBeam.Add("damagemin", "200");
        plasmaBeam.Add("damagemax", "200");
        plasmaBeam.Add("duration", "0");
        plasmaBeam.Add("cname", "Plasma beam");
        plasmaBeam.Add("descr", "Causes heavy damage to every enemy within a single cell.");
        plasmaBeam.Add("shoptype", "spells");
        allCards[3] = plasmaBeam;

        // Trap cards have cardtype "tower" but pricetype "unit" and shoptype "traps". Code that
        // groups by cardtype treats traps as towers, while code that groups by pricetype treats
        // them as units.
        global::Boo.Lang.Hash mineStretching = new global::Boo.Lang.Hash();
        mineStretching.Add("lvlopen", "4");
        mineStretching.Add("avaible", Global._system_AVAIBLE_CARDS["trap_minestretching"]);
        mineStretching.Add("manacost", "1");
        mineStretching.Add("type", "trap_minestretching");
        mineStretching.Add("cooldown", "45");
        mineStretching.Add("currentcooldown", "0");
        mineStretching.Add("cardtype", "tower");
        mineStretching.Add("pricetype", "unit");
        mineStretching.Add("cname", "Tripwire");
        mineStretching.Add("descr", "Explodes on contact with the enemy. Needs time to activate.");
        mineStretching.Add("shoptype", "traps");
        allCards[4] = mineStretching;

        // The light tank and the paratrooper both open at level 5 but differ in cooldown: "20"
        // here and "30" for the paratrooper.
        global::Boo.Lang.Hash lightTank = new global::Boo.Lang.Hash();
        lightTank.Add("lvlopen", "5");
        lightTank.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_lighttank"]);
        lightTank.Add("manacost", "1");
        lightTank.Add("type", "towernpc_lighttank");
        lightTank.Add("cooldown", "20");
        lightTank.Add("currentcooldown", "0");
        lightTank.Add("cardtype", "unit");
        lightTank.Add("pricetype", "unit");
        lightTank.Add("cname", "Light tank");
        lightTank.Add("descr", "Fast combat vehicle, armed with a quick-firing gun.");
        lightTank.Add("shoptype", "army");
        allCards[5] = lightTank;

        global::Boo.Lang.Hash paratrooper = new global::Boo.Lang.Hash();
        paratrooper.Add("lvlopen", "5");
        paratrooper.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_paratrooper"]);
        paratrooper.Add("manacost", "1");
        paratrooper.Add("type", "towernpc_paratrooper");
        paratrooper.Add("cooldown", "30");
        paratrooper.Add("currentcooldown", "0");
        paratrooper.Add("cardtype", "unit");
        paratrooper.Add("pricetype", "unit");
        paratrooper.Add("cname", "Paratrooper");
        paratrooper.Add("descr", "Avoids the first enemy on its way. Armed with powerful robotic arms for melee combat.");
        paratrooper.Add("shoptype", "army");
        allCards[6] = paratrooper;

        global::Boo.Lang.Hash machineGun = new global::Boo.Lang.Hash();
        machineGun.Add("lvlopen", "6");
        machineGun.Add("avaible", Global._system_AVAIBLE_CARDS["tower_machinegun"]);
        machineGun.Add("manacost", "100");
        machineGun.Add("type", "tower_machinegun");
        machineGun.Add("cooldown", "10");
        machineGun.Add("currentcooldown", "0");
        machineGun.Add("cardtype", "tower");
        machineGun.Add("pricetype", "tower");
        machineGun.Add("cname", "Machine gun tower");
        machineGun.Add("descr", "Causes damage to more than one enemy in the line of fire. Protect it!");
        machineGun.Add("shoptype", "towers");
        allCards[7] = machineGun;

        // The radar has the longest cooldown among the towers, at "120".
        global::Boo.Lang.Hash radar = new global::Boo.Lang.Hash();
        radar.Add("lvlopen", "7");
        radar.Add("avaible", Global._system_AVAIBLE_CARDS["tower_radar"]);
        radar.Add("manacost", "75");
        radar.Add("type", "tower_radar");
        radar.Add("cooldown", "120");
        radar.Add("currentcooldown", "0");
        radar.Add("cardtype", "tower");
        radar.Add("pricetype", "tower");
        radar.Add("cname", "Radar");
        radar.Add("descr", "Increases the damage of towers.");
        radar.Add("shoptype", "towers");
        allCards[8] = radar;

        global::Boo.Lang.Hash battleTank = new global::Boo.Lang.Hash();
        battleTank.Add("lvlopen", "7");
        battleTank.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_battletank"]);
        battleTank.Add("manacost", "1");
        battleTank.Add("type", "towernpc_battletank");
        battleTank.Add("cooldown", "30");
        battleTank.Add("currentcooldown", "0");
        battleTank.Add("cardtype", "unit");
        battleTank.Add("pricetype", "unit");
        battleTank.Add("cname", "Assault tank");
        battleTank.Add("descr", "Heavy armoured tank with a powerful cannon.");
        battleTank.Add("shoptype", "army");
        allCards[9] = battleTank;

        global::Boo.Lang.Hash napalm = new global::Boo.Lang.Hash();
        napalm.Add("lvlopen", "8");
        napalm.Add("avaible", Global._system_AVAIBLE_CARDS["spell_napalm"]);
        napalm.Add("manacost", "100");
        napalm.Add("type", "spell_napalm");
        napalm.Add("cooldown", "70");
        napalm.Add("currentcooldown", "0");
        napalm.Add("cardtype", "spell");
        napalm.Add("pricetype", "spell");
        napalm.Add("damagemin", "200");
        napalm.Add("damagemax", "200");
        napalm.Add("duration", "0");
        napalm.Add("cname", "Napalm");
        napalm.Add("descr", "A wall of flames that burns the enemy troops on the lane.");
        napalm.Add("shoptype", "spells");
        allCards[10] = napalm;

        global::Boo.Lang.Hash hedgehog = new global::Boo.Lang.Hash();
        hedgehog.Add("lvlopen", "8");
        hedgehog.Add("avaible", Global._system_AVAIBLE_CARDS["trap_hedgehog"]);
        hedgehog.Add("manacost", "1");
        hedgehog.Add("type", "trap_hedgehog");
        hedgehog.Add("cooldown", "30");
        hedgehog.Add("currentcooldown", "0");
        hedgehog.Add("cardtype", "tower");
        hedgehog.Add("pricetype", "unit");
        hedgehog.Add("cname", "Hedgehog");
        hedgehog.Add("descr", "Inflicts damage to enemy force with electrical arcs.");
        hedgehog.Add("shoptype", "traps");
        allCards[11] = hedgehog;

        global::Boo.Lang.Hash emittingDot = new global::Boo.Lang.Hash();
        emittingDot.Add("lvlopen", "9");
        emittingDot.Add("avaible", Global._system_AVAIBLE_CARDS["trap_emittingdot"]);
        emittingDot.Add("manacost", "1");
        emittingDot.Add("type", "trap_emittingdot");
        emittingDot.Add("cooldown", "30");
        emittingDot.Add("currentcooldown", "0");
        emittingDot.Add("cardtype", "tower");
        emittingDot.Add("pricetype", "unit");
        emittingDot.Add("cname", "Emitter");
        emittingDot.Add("descr", "Disorients the enemy and forces it to go to the adjacent lane.");
        emittingDot.Add("shoptype", "traps");
        allCards[12] = emittingDot;

        global::Boo.Lang.Hash earthenBunker = new global::Boo.Lang.Hash();
        earthenBunker.Add("lvlopen", "10");
        earthenBunker.Add("avaible", Global._system_AVAIBLE_CARDS["tower_earthenbunker"]);
        earthenBunker.Add("manacost", "75");
        earthenBunker.Add("type", "tower_earthenbunker");
        earthenBunker.Add("cooldown", "10");
        earthenBunker.Add("currentcooldown", "0");
        earthenBunker.Add("cardtype", "tower");
        earthenBunker.Add("pricetype", "tower");
        earthenBunker.Add("cname", "Ground dot");
        earthenBunker.Add("descr", "Fires at enemy troops with a large-caliber gun.");
        earthenBunker.Add("shoptype", "towers");
        allCards[13] = earthenBunker;

        global::Boo.Lang.Hash hedgehopper = new global::Boo.Lang.Hash();
        // A manacost of "0" is kept as the string "0". It can still be replaced if
        // Global._configBUILDS holds "towernpc_hedgehopper:manacost".
        hedgehopper.Add("lvlopen", "10");
        hedgehopper.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_hedgehopper"]);
        hedgehopper.Add("manacost", "0");
        hedgehopper.Add("type", "towernpc_hedgehopper");
        hedgehopper.Add("cooldown", "30");
        hedgehopper.Add("currentcooldown", "0");
        hedgehopper.Add("cardtype", "unit");
        hedgehopper.Add("pricetype", "unit");
        hedgehopper.Add("cname", "Striker");
        hedgehopper.Add("descr", "Light combat droid that attacks the enemy with explosive charges. Uses a protective field.");
        hedgehopper.Add("shoptype", "army");
        allCards[14] = hedgehopper;

        global::Boo.Lang.Hash flamethrowerTower = new global::Boo.Lang.Hash();
        flamethrowerTower.Add("lvlopen", "11");
        flamethrowerTower.Add("avaible", Global._system_AVAIBLE_CARDS["tower_flamethrower"]);
        flamethrowerTower.Add("manacost", "75");
        flamethrowerTower.Add("type", "tower_flamethrower");
        flamethrowerTower.Add("cooldown", "10");
        flamethrowerTower.Add("currentcooldown", "0");
        flamethrowerTower.Add("cardtype", "tower");
        flamethrowerTower.Add("pricetype", "tower");
        flamethrowerTower.Add("cname", "Flamethrower tower");
        flamethrowerTower.Add("descr", "Attacks the enemy with a wave of searing flames with a size of 1x3 cells ahead.");
        flamethrowerTower.Add("shoptype", "towers");
        allCards[15] = flamethrowerTower;

        global::Boo.Lang.Hash concreteBunker = new global::Boo.Lang.Hash();
        concreteBunker.Add("lvlopen", "12");
        concreteBunker.Add("avaible", Global._system_AVAIBLE_CARDS["tower_concretebunker"]);
        concreteBunker.Add("manacost", "150");
        concreteBunker.Add("type", "tower_concretebunker");
        concreteBunker.Add("cooldown", "10");
        concreteBunker.Add("currentcooldown", "0");
        concreteBunker.Add("cardtype", "tower");
        concreteBunker.Add("pricetype", "tower");
        concreteBunker.Add("cname", "Concrete pillbox");
        concreteBunker.Add("descr", "Fires at enemy troops in four directions simultaneously.");
        concreteBunker.Add("shoptype", "towers");
        allCards[16] = concreteBunker;

        // The trench is a tower by cardtype and pricetype, but its shoptype is "gains", not
        // "towers".
        global::Boo.Lang.Hash trench = new global::Boo.Lang.Hash();
        trench.Add("lvlopen", "13");
        trench.Add("avaible", Global._system_AVAIBLE_CARDS["tower_trench"]);
        trench.Add("manacost", "50");
        trench.Add("type", "tower_trench");
        trench.Add("cooldown", "30");
        trench.Add("currentcooldown", "0");
        trench.Add("cardtype", "tower");
        trench.Add("pricetype", "tower");
        trench.Add("cname", "Trench");
        trench.Add("descr", "Provides with extra protection when built around the towers.");
        trench.Add("shoptype", "gains");
        allCards[17] = trench;

        global::Boo.Lang.Hash flamethrowerman = new global::Boo.Lang.Hash();
        flamethrowerman.Add("lvlopen", "13");
        flamethrowerman.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_flamethrowerman"]);
        flamethrowerman.Add("manacost", "0");
        flamethrowerman.Add("type", "towernpc_flamethrowerman");
        flamethrowerman.Add("cooldown", "30");
        flamethrowerman.Add("currentcooldown", "0");
        flamethrowerman.Add("cardtype", "unit");
        flamethrowerman.Add("pricetype", "unit");
        flamethrowerman.Add("cname", "Flamethrower");
        flamethrowerman.Add("descr", "Light combat droid armed with a flamethrower. It self-destructs upon destruction, damaging those around.");
        flamethrowerman.Add("shoptype", "army");
        allCards[18] = flamethrowerman;

        global::Boo.Lang.Hash missileTower = new global::Boo.Lang.Hash();
        missileTower.Add("lvlopen", "14");
        missileTower.Add("avaible", Global._system_AVAIBLE_CARDS["tower_missiletower"]);
        missileTower.Add("manacost", "200");
        missileTower.Add("type", "tower_missiletower");
        missileTower.Add("cooldown", "60");
        missileTower.Add("currentcooldown", "0");
        missileTower.Add("cardtype", "tower");
        missileTower.Add("pricetype", "tower");
        missileTower.Add("cname", "Missile tower");
        missileTower.Add("descr", "Throws a missile on the enemy in any area of the battlefield!");
        missileTower.Add("shoptype", "towers");
        allCards[19] = missileTower;

        // Poison gas is the only card with a pausebetweendamage key. That makes it the only spell
        // whose pausebetweendamage value can be taken from Global._configSPELLS.
        global::Boo.Lang.Hash poisonGas = new global::Boo.Lang.Hash();
        poisonGas.Add("lvlopen", "14");
        poisonGas.Add("avaible", Global._system_AVAIBLE_CARDS["spell_poisongas"]);
        poisonGas.Add("manacost", "90");
        poisonGas.Add("type", "spell_poisongas");
        poisonGas.Add("cooldown", "90");
        poisonGas.Add("currentcooldown", "0");
        poisonGas.Add("cardtype", "spell");
        poisonGas.Add("pricetype", "spell");
        poisonGas.Add("damagemin", "20");
        poisonGas.Add("damagemax", "20");
        // Poison gas and the nuclear explosion are the two spells with a non-zero duration, both
        // "8".
        poisonGas.Add("duration", "8");
        poisonGas.Add("pausebetweendamage", "2");
        poisonGas.Add("cname", "Poison gas");
        poisonGas.Add("descr", "Deals damage to the enemy troops while they are inside of the poisonous cloud.");
        poisonGas.Add("shoptype", "spells");
        allCards[20] = poisonGas;

        global::Boo.Lang.Hash fortifiedBunker = new global::Boo.Lang.Hash();
        fortifiedBunker.Add("lvlopen", "15");
        fortifiedBunker.Add("avaible", Global._system_AVAIBLE_CARDS["tower_fortifiedbunker"]);
        fortifiedBunker.Add("manacost", "125");
        fortifiedBunker.Add("type", "tower_fortifiedbunker");
        fortifiedBunker.Add("cooldown", "10");
        fortifiedBunker.Add("currentcooldown", "0");
        fortifiedBunker.Add("cardtype", "tower");
        fortifiedBunker.Add("pricetype", "tower");
        fortifiedBunker.Add("cname", "Flamethrower dot");
        fortifiedBunker.Add("descr", "Shoots a wave of fire four cells to the front.");
        fortifiedBunker.Add("shoptype", "towers");
        allCards[21] = fortifiedBunker;

        global::Boo.Lang.Hash bigObstacle = new global::Boo.Lang.Hash();
        bigObstacle.Add("lvlopen", "16");
        bigObstacle.Add("avaible", Global._system_AVAIBLE_CARDS["tower_bigobstacle"]);
        bigObstacle.Add("manacost", "35");
        bigObstacle.Add("type", "tower_bigobstacle");
        bigObstacle.Add("cooldown", "30");
        bigObstacle.Add("currentcooldown", "0");
        bigObstacle.Add("cardtype", "tower");
        bigObstacle.Add("pricetype", "tower");
        bigObstacle.Add("cname", "Dragon's teeth");
        bigObstacle.Add("descr", "Strong obstacle for enemy troops.");
        bigObstacle.Add("shoptype", "towers");
        allCards[22] = bigObstacle;

        global::Boo.Lang.Hash droidHunter = new global::Boo.Lang.Hash();
        droidHunter.Add("lvlopen", "16");
        droidHunter.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_droidhunter"]);
        droidHunter.Add("manacost", "1");
        droidHunter.Add("type", "towernpc_droidhunter");
        droidHunter.Add("cooldown", "30");
        droidHunter.Add("currentcooldown", "0");
        droidHunter.Add("cardtype", "unit");
        droidHunter.Add("pricetype", "unit");
        droidHunter.Add("cname", "Droid hunter");
        droidHunter.Add("descr", "A robot that attacks the enemy using military engineered lasers.");
        droidHunter.Add("shoptype", "army");
        allCards[23] = droidHunter;

        global::Boo.Lang.Hash demotivator = new global::Boo.Lang.Hash();
        demotivator.Add("lvlopen", "17");
        demotivator.Add("avaible", Global._system_AVAIBLE_CARDS["tower_demotivator"]);
        demotivator.Add("manacost", "40");
        demotivator.Add("type", "tower_demotivator");
        demotivator.Add("cooldown", "50");
        demotivator.Add("currentcooldown", "0");
        demotivator.Add("cardtype", "tower");
        demotivator.Add("pricetype", "tower");
        demotivator.Add("cname", "Demotivator");
        demotivator.Add("descr", "Makes an enemy unit to move in the opposite direction and attack its allies.");
        demotivator.Add("shoptype", "towers");
        allCards[24] = demotivator;

        global::Boo.Lang.Hash plasmaReactor = new global::Boo.Lang.Hash();
        plasmaReactor.Add("lvlopen", "17");
        plasmaReactor.Add("avaible", Global._system_AVAIBLE_CARDS["trap_plasmareactor"]);
        plasmaReactor.Add("manacost", "1");
        plasmaReactor.Add("type", "trap_plasmareactor");
        plasmaReactor.Add("cooldown", "30");
        plasmaReactor.Add("currentcooldown", "0");
        plasmaReactor.Add("cardtype", "tower");
        plasmaReactor.Add("pricetype", "unit");
        plasmaReactor.Add("cname", "Plasma reactor");
        plasmaReactor.Add("descr", "Explodes after placing it on the battlefield and paralyzes every enemy unit.");
        plasmaReactor.Add("shoptype", "traps");
        allCards[25] = plasmaReactor;

        global::Boo.Lang.Hash mine = new global::Boo.Lang.Hash();
        mine.Add("lvlopen", "18");
        mine.Add("avaible", Global._system_AVAIBLE_CARDS["trap_mine"]);
        mine.Add("manacost", "0");
        mine.Add("type", "trap_mine");
        mine.Add("cooldown", "30");
        mine.Add("currentcooldown", "0");
        mine.Add("cardtype", "tower");
        mine.Add("pricetype", "unit");
        mine.Add("cname", "Dynamite");
        mine.Add("descr", "Explodes short after placing it on the battlefield and deals damage to the enemy.");
        mine.Add("shoptype", "traps");
        allCards[26] = mine;

        global::Boo.Lang.Hash nitrogenBomb = new global::Boo.Lang.Hash();
        nitrogenBomb.Add("lvlopen", "19");
        nitrogenBomb.Add("avaible", Global._system_AVAIBLE_CARDS["trap_nitrogenbomb"]);
        nitrogenBomb.Add("manacost", "1");
        nitrogenBomb.Add("type", "trap_nitrogenbomb");
        nitrogenBomb.Add("cooldown", "30");
        nitrogenBomb.Add("currentcooldown", "0");
        nitrogenBomb.Add("cardtype", "tower");
        nitrogenBomb.Add("pricetype", "unit");
        nitrogenBomb.Add("cname", "Neutron mine");
        nitrogenBomb.Add("descr", "Freezes and damages the enemy. Needs time to activate.");
        nitrogenBomb.Add("shoptype", "traps");
        allCards[27] = nitrogenBomb;

        global::Boo.Lang.Hash plasmaGun = new global::Boo.Lang.Hash();
        plasmaGun.Add("lvlopen", "19");
        plasmaGun.Add("avaible", Global._system_AVAIBLE_CARDS["tower_plasmagun"]);
        plasmaGun.Add("manacost", "175");
        plasmaGun.Add("type", "tower_plasmagun");
        plasmaGun.Add("cooldown", "10");
        plasmaGun.Add("currentcooldown", "0");
        plasmaGun.Add("cardtype", "tower");
        plasmaGun.Add("pricetype", "tower");
        plasmaGun.Add("cname", "Plasma gun");
        plasmaGun.Add("descr", "Damages enemies on three adjacent lanes and temporarily paralyze them.");
        plasmaGun.Add("shoptype", "towers");
        allCards[28] = plasmaGun;

        global::Boo.Lang.Hash bombing = new global::Boo.Lang.Hash();
        bombing.Add("lvlopen", "20");
        bombing.Add("avaible", Global._system_AVAIBLE_CARDS["spell_bombing"]);
        bombing.Add("manacost", "150");
        bombing.Add("type", "spell_bombing");
        bombing.Add("cooldown", "240");
        bombing.Add("currentcooldown", "0");
        bombing.Add("cardtype", "spell");
        bombing.Add("pricetype", "spell");
        bombing.Add("damagemin", "200");
        bombing.Add("damagemax", "200");
        bombing.Add("duration", "0");
        bombing.Add("cname", "Bombing");
        bombing.Add("descr", "Throws a powerful bomb attack over the enemies in a 5x2 area.");
        bombing.Add("shoptype", "spells");
        allCards[29] = bombing;

        // The nuclear explosion opens at level 25, above the bombing spell at 20. Its manacost
        // "100" is lower than the bombing spell's "150".
        global::Boo.Lang.Hash nuclearExplosion = new global::Boo.Lang.Hash();
        nuclearExplosion.Add("lvlopen", "25");
        nuclearExplosion.Add("avaible", Global._system_AVAIBLE_CARDS["spell_nuclearexplosion"]);
        nuclearExplosion.Add("manacost", "100");
        nuclearExplosion.Add("type", "spell_nuclearexplosion");
        nuclearExplosion.Add("cooldown", "120");
        nuclearExplosion.Add("currentcooldown", "0");
        nuclearExplosion.Add("cardtype", "spell");
        nuclearExplosion.Add("pricetype", "spell");
        nuclearExplosion.Add("damagemin", "200");
        nuclearExplosion.Add("damagemax", "200");
        nuclearExplosion.Add("duration", "8");
        nuclearExplosion.Add("cname", "Nuclear explosion");
        nuclearExplosion.Add("descr", "Inflicts fatal damage to almost every enemy on the battlefield! The ground zero will be temporarily unavailable for tower construction.");
        nuclearExplosion.Add("shoptype", "spells");
        allCards[30] = nuclearExplosion;

        global::Boo.Lang.Hash walkingTank = new global::Boo.Lang.Hash();
        walkingTank.Add("lvlopen", "30");
        walkingTank.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_walkingtank"]);
        walkingTank.Add("manacost", "1");
        walkingTank.Add("type", "towernpc_walkingtank");
        walkingTank.Add("cooldown", "50");
        walkingTank.Add("currentcooldown", "0");
        walkingTank.Add("cardtype", "unit");
        walkingTank.Add("pricetype", "unit");
        walkingTank.Add("cname", "Walking tank");
        walkingTank.Add("descr", "Might heavy combat droid that strafes the enemy with plasma discharges.");
        walkingTank.Add("shoptype", "army");
        allCards[31] = walkingTank;

        // This is the last slot, index 32. Its lvlopen of "35" is the highest in the list.
        global::Boo.Lang.Hash bigDestroyer = new global::Boo.Lang.Hash();
        bigDestroyer.Add("lvlopen", "35");
        bigDestroyer.Add("avaible", Global._system_AVAIBLE_CARDS["towernpc_bigdestroyer"]);
        bigDestroyer.Add("manacost", "1");
        bigDestroyer.Add("type", "towernpc_bigdestroyer");
        bigDestroyer.Add("cooldown", "50");
        bigDestroyer.Add("currentcooldown", "0");
        bigDestroyer.Add("cardtype", "unit");
        bigDestroyer.Add("pricetype", "unit");
        bigDestroyer.Add("cname", "Large destroyer");
        bigDestroyer.Add("descr", "Elite robo-fighter. Burns the enemies with fire rockets and flamethrowers.");
        bigDestroyer.Add("shoptype", "army");
        allCards[32] = bigDestroyer;

        // The array is built from the 33 hashes in allCards. The loops below change those hashes
        // through this array, and the changes stay on the cards held in
        // Global._battleDeckWithAllCards.
        Global._battleDeckWithAllCards = new global::UnityScript.Lang.Array((global::System.Collections.IEnumerable)allCards);

        // Each element is cast to Hashtable. The Boo hashes built above satisfy that cast.
        foreach (global::System.Collections.Hashtable card in Global._battleDeckWithAllCards)
        {
            // The lookup path is the card type joined to the field name with a colon, for example
            // "tower_lasergun:manacost". The colon is also passed as the separator argument to
            // Global._containskeys and Global._getValueByKeys.
            if (Global._containskeys(Global._configBUILDS, card["type"] + ":manacost", ":"))
            {
                // The config value replaces the string literal set above, whatever type
                // _getValueByKeys returns. For spells, this value can be overridden again by
                // Global._configSPELLS further down.
                card["manacost"] = Global._getValueByKeys(Global._configBUILDS, card["type"] + ":manacost", ":");
                // The library map is updated only if it already has an entry for this card type.
                // No entry is ever created here.
                if (Global._fullCardsMapForLibrary.ContainsKey(card["type"]))
                {
                    (Global._fullCardsMapForLibrary[card["type"]] as global::System.Collections.Hashtable)["manacost"] = card["manacost"];
                }
            }
            // The cooldown override is applied to the deck card only. Unlike manacost, it is not
            // copied into Global._fullCardsMapForLibrary.
            if (Global._containskeys(Global._configBUILDS, card["type"] + ":cooldown", ":"))
            {
                // The cooldown is replaced only when "<type>:cooldown" exists in
                // Global._configBUILDS. Otherwise the literal from the card list above stays.
                card["cooldown"] = Global._getValueByKeys(Global._configBUILDS, card["type"] + ":cooldown", ":");
            }
            // Boo's equality operator compares the object value in cardtype with the string
            // "spell". Only the six spell cards enter this block.
            if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(card["cardtype"], "spell"))
            {
                // The keys are copied into a separate array before any value is written. Assigning
                // to a Hashtable while a foreach is enumerating it makes the enumerator throw
                // InvalidOperationException.
                global::UnityScript.Lang.Array keys = new global::UnityScript.Lang.Array();
                foreach (global::System.Collections.DictionaryEntry entry in card)
                    keys.Push(entry.Key);
                // Only keys that already exist on the card are checked. A key present in
                // Global._configSPELLS but missing from the hash is ignored. For example, napalm
                // checks "spell_napalm:damagemin" but never looks for
                // "spell_napalm:pausebetweendamage".
                foreach (string key in keys)
                {
                    // "manacost" is one of the card's keys, so a spell's mana cost from
                    // Global._configSPELLS wins over any value taken from Global._configBUILDS
                    // earlier in this iteration.
                    if (Global._containskeys(Global._configSPELLS, card["type"] + ":" + key, ":"))
                    {
                        // Fields such as damagemin, duration or cooldown take the config value in
                        // place of the literal string set when the card was built.
                        card[key] = Global._getValueByKeys(Global._configSPELLS, card["type"] + ":" + key, ":");
                    }
                    // This check sits inside the per-key loop, so the library write runs once for
                    // each key of the card, each time with the same value. For spells, it
                    // overrides the library mana cost that may have been set from
                    // Global._configBUILDS above.
                    if (Global._containskeys(Global._configSPELLS, card["type"] + ":manacost", ":") && Global._fullCardsMapForLibrary.ContainsKey(card["type"]))
                    {
                        (Global._fullCardsMapForLibrary[card["type"]] as global::System.Collections.Hashtable)["manacost"] = Global._getValueByKeys(Global._configSPELLS, card["type"] + ":manacost", ":");
                    }
                }
            }
        }
        // This pass runs after all config overrides and adds two keys to every card, whatever its
        // cardtype.
        foreach (global::System.Collections.Hashtable c in Global._battleDeckWithAllCards)
        {
            // Every card starts with a brighthelper of (10, 10) and a brightflag of false. These
            // values are reset each time the deck is rebuilt.
            c["brighthelper"] = new global::UnityEngine.Vector2((float)10, (float)10);
            c["brightflag"] = false;
        }
    }
}
