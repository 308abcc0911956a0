public partial class c_GameController_Battle : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Coroutine that spawns one NPC described by the someMob hashtable, whose "type" entry picks
    /// the prefab, the config entries and the special cases below. rowsArray lists the candidate
    /// rows. fnm is only checked against "suicide". When the map has more than one row, a row is
    /// picked one attempt per frame, so the spawn itself happens at least one frame after the
    /// coroutine starts.
    /// </summary>
    private System.Collections.IEnumerator createNpcAndGoOn(System.Collections.Hashtable someMob, string fnm, UnityScript.Lang.Array rowsArray) {
        int randomRow = -1;
        bool someOps = true;
        int tryingCalculateRow = 0;
        // A single-row map always uses row 2, with no random pick and no yield.
        if (Global.mapRows == 1) randomRow = 2; else {
            // For "suicide", the candidates shrink to rows that getRowsWhereWeHaveCardsOnTheField
            // returns. If that list is empty, the full rowsArray is kept so there is still
            // something to pick from.
            if (fnm == "suicide") {
                UnityScript.Lang.Array rowsArraySuicideCopy = getRowsWhereWeHaveCardsOnTheField(rowsArray);
                if (rowsArraySuicideCopy.length > 0) rowsArray = rowsArraySuicideCopy;
            }
            // Retries until the picked row differs from Global.battleLastRandomRow, so two spawns
            // in a row avoid the same lane when possible.
            while (someOps) {
                randomRow = getRandomRowForWaveOneNpc(rowsArray);
                if (randomRow != Global.battleLastRandomRow) someOps = false;
                tryingCalculateRow++;
                // The counter reaches 21 on the 21st attempt, which ends the loop and accepts the
                // last pick even if it repeats the previous row. A pick of -1 at that point falls
                // back to row 2.
                if (tryingCalculateRow > 20) {
                    if (randomRow == -1) randomRow = 2;
                    someOps = false;
                }
                // Yielding inside the loop spreads the attempts over frames, so a failed search
                // costs up to 21 frames instead of blocking one frame.
                yield return null;
            }
        }
        // The row is stored before the override below, so for "bigdestroyer" and "walkingtank" the
        // remembered row is the pre-override pick, not the row actually used.
        Global.battleLastRandomRow = randomRow;
        // These two types ignore the pick and get row 1 to 3: Range(25,99) gives a float in
        // [25,99], and dividing by 25 and flooring maps it into 1..3. For example, 60 gives 2.4,
        // then 2, and 99 gives 3.96, then 3.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"bigdestroyer") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"walkingtank")) randomRow = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(25f, 99f) / 25f);
        // The spawn position is the start point of the final row, taken after the override so the
        // two large types appear in their own row.
        UnityEngine.Vector3 someRowVector = Global.getStartVector3OfRow(randomRow);
        UnityEngine.AssetBundle assetBundle = Global.gass;
        // The prefab name is "npc_" plus the mob type, for example "dwarf" becomes "npc_dwarf". It
        // is loaded from the Global.gass asset bundle, so each type needs a matching asset there.
        object prefabName = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", (object)"npc_", someMob[(object)"type"]);
        if (!(prefabName is string)) prefabName = Boo.Lang.Runtime.RuntimeServices.Coerce(prefabName, typeof(string));
        // The prefab is instantiated at the row start with identity rotation. The turn to face
        // along the row comes later.
        UnityEngine.GameObject someHorse = (UnityEngine.GameObject)(object)UnityEngine.Object.Instantiate(assetBundle.Load((string)prefabName), someRowVector, UnityEngine.Quaternion.identity);
        object healthCheckType = someMob[(object)"type"];
        if (!(healthCheckType is string)) healthCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(healthCheckType, typeof(string));
        // Each stat below follows the same pattern: an empty string from _getConfigNpcsParamHelper
        // means no config entry, so the prefab's own value stays. Otherwise the config text
        // replaces it.
        if (this._getConfigNpcsParamHelper((string)healthCheckType, "health") != string.Empty) {
            s_NpcParams healthParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object healthValueType = someMob[(object)"type"];
            if (!(healthValueType is string)) healthValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(healthValueType, typeof(string));
            // int.Parse accepts only whole numbers, so a config value like "12.5" throws
            // FormatException and stops the coroutine before the NPC is registered.
            healthParams.life_MAX = int.Parse(this._getConfigNpcsParamHelper((string)healthValueType, "health"));
            ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).life_CUR = ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).life_MAX;
        }
        object armorCheckType = someMob[(object)"type"];
        if (!(armorCheckType is string)) armorCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(armorCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)armorCheckType, "armor") != string.Empty) {
            s_NpcParams armorParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object armorValueType = someMob[(object)"type"];
            if (!(armorValueType is string)) armorValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(armorValueType, typeof(string));
            // Armor, like health and damage, is parsed as an integer, so these config entries must
            // hold plain whole-number text.
            armorParams.armor = int.Parse(this._getConfigNpcsParamHelper((string)armorValueType, "armor"));
        }
        object damageMinCheckType = someMob[(object)"type"];
        if (!(damageMinCheckType is string)) damageMinCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(damageMinCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)damageMinCheckType, "damagemin") != string.Empty) {
            s_NpcParams damageMinParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object damageMinValueType = someMob[(object)"type"];
            if (!(damageMinValueType is string)) damageMinValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(damageMinValueType, typeof(string));
            damageMinParams.damage_MIN = int.Parse(this._getConfigNpcsParamHelper((string)damageMinValueType, "damagemin"));
        }
        object damageMaxCheckType = someMob[(object)"type"];
        if (!(damageMaxCheckType is string)) damageMaxCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(damageMaxCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)damageMaxCheckType, "damagemax") != string.Empty) {
            s_NpcParams damageMaxParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object damageMaxValueType = someMob[(object)"type"];
            if (!(damageMaxValueType is string)) damageMaxValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(damageMaxValueType, typeof(string));
            damageMaxParams.damage_MAX = int.Parse(this._getConfigNpcsParamHelper((string)damageMaxValueType, "damagemax"));
        }
        object rechargeCheckType = someMob[(object)"type"];
        if (!(rechargeCheckType is string)) rechargeCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(rechargeCheckType, typeof(string));
        // The float stats from here on are parsed with InvariantCulture, so "1.5" always reads as
        // one and a half whatever the device locale.
        if (this._getConfigNpcsParamHelper((string)rechargeCheckType, "rechargetime") != string.Empty) {
            s_NpcParams rechargeParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object rechargeValueType = someMob[(object)"type"];
            if (!(rechargeValueType is string)) rechargeValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(rechargeValueType, typeof(string));
            // The "rechargetime" config key lands in speedAttack, so the config name and the field
            // name differ.
            rechargeParams.speedAttack = float.Parse(this._getConfigNpcsParamHelper((string)rechargeValueType, "rechargetime"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }
        object speedCheckType = someMob[(object)"type"];
        if (!(speedCheckType is string)) speedCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(speedCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)speedCheckType, "speed") != string.Empty) {
            s_NpcParams speedParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object speedValueType = someMob[(object)"type"];
            if (!(speedValueType is string)) speedValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(speedValueType, typeof(string));
            // walkSpeed and walkAnimationSpeed must be final before the reference and freeze
            // speeds are derived from them after the rotation below.
            speedParams.walkSpeed = float.Parse(this._getConfigNpcsParamHelper((string)speedValueType, "speed"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }
        object animSpeedCheckType = someMob[(object)"type"];
        if (!(animSpeedCheckType is string)) animSpeedCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(animSpeedCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)animSpeedCheckType, "animspeed") != string.Empty) {
            s_NpcParams animSpeedParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object animSpeedValueType = someMob[(object)"type"];
            if (!(animSpeedValueType is string)) animSpeedValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(animSpeedValueType, typeof(string));
            animSpeedParams.walkAnimationSpeed = float.Parse(this._getConfigNpcsParamHelper((string)animSpeedValueType, "animspeed"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }
        object centerOffsetCheckType = someMob[(object)"type"];
        if (!(centerOffsetCheckType is string)) centerOffsetCheckType = Boo.Lang.Runtime.RuntimeServices.Coerce(centerOffsetCheckType, typeof(string));
        if (this._getConfigNpcsParamHelper((string)centerOffsetCheckType, "xcenteroffset") != string.Empty) {
            s_NpcParams centerOffsetParams = (s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams));
            object centerOffsetValueType = someMob[(object)"type"];
            if (!(centerOffsetValueType is string)) centerOffsetValueType = Boo.Lang.Runtime.RuntimeServices.Coerce(centerOffsetValueType, typeof(string));
            // "xcenteroffset" is stored as given, with no check of range or sign.
            centerOffsetParams.xcenteroffset = float.Parse(this._getConfigNpcsParamHelper((string)centerOffsetValueType, "xcenteroffset"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        }
        // Type-specific tuning comes next. Only the branch matching the type runs, and each value
        // applies only if its config key exists. For a "bigdestroyer" without "mobsrandom",
        // nothing here changes.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"hedgehopper")) {
            // Each value is looked up twice, once to test for presence and once to parse, so it
            // relies on the config not changing between the two calls.
            if (_getConfigNpcsParamHelper("hedgehopper", "shieldtime") != string.Empty) ((s_AI_npc_rw_HedgeHopper)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldtime = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldtime"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigNpcsParamHelper("hedgehopper", "shieldrechargetime") != string.Empty) ((s_AI_npc_rw_HedgeHopper)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldrechargetime = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldrechargetime"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigNpcsParamHelper("hedgehopper", "shieldpercent") != string.Empty) ((s_AI_npc_rw_HedgeHopper)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldpercent = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldpercent"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        } else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"flamethrowerman")) {
            // The flamethrowerman explode damage is parsed as a float, unlike the integer
            // damage_MIN and damage_MAX above.
            if (_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemin") != string.Empty) ((s_AI_npc_rw_FlameThrowerMan)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).explodedamagemin = float.Parse(_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemin"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemax") != string.Empty) ((s_AI_npc_rw_FlameThrowerMan)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).explodedamagemax = float.Parse(_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemax"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        } else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"walkingtank")) {
            // healthpercentcrazy is copied straight into the walkingtank component. This code
            // applies no range to it.
            if (_getConfigNpcsParamHelper("walkingtank", "healthpercentcrazy") != string.Empty) ((s_AI_npc_rw_WalkingTank)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).healthpercentcrazy = float.Parse(_getConfigNpcsParamHelper("walkingtank", "healthpercentcrazy"), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
        } else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"bigdestroyer") && _getConfigNpcsParamHelper("bigdestroyer", "mobsrandom") != string.Empty) ((s_AI_npc_rw_BigDestroyer)(object)someHorse.GetComponent(typeof(s_AI_npc_rw_BigDestroyer)))._mobs_random = _getConfigNpcsParamHelper("bigdestroyer", "mobsrandom");
        ((UnityEngine.Object)someHorse).name = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("npc_", UnityEngine.Random.Range(1111, 9999).ToString()), "_"), UnityEngine.Random.Range(1411, 9599).ToString()), UnityEngine.Random.Range(1171, 9991).ToString());
        // setStart is sent to the animation controller that matches the type, and any type not
        // listed uses the generic s_CreatureAnimationController. A prefab lacking the expected
        // component makes GetComponent return null and the call fails.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"froggnome")) ((s_CreatureFrogAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureFrogAnimationController))).setStart(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"dwarf")) ((s_CreatureDwarfAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureDwarfAnimationController))).setStart(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"dreven")) ((s_CreatureDrevenAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureDrevenAnimationController))).setStart(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"jackpumpkinhead")) ((s_CreatureJackPumpkinheadAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureJackPumpkinheadAnimationController))).setStart(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"kinggnome")) ((s_CreatureKingGnomeAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureKingGnomeAnimationController))).setStart(); else ((s_CreatureAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureAnimationController))).setStart();
        // Turns the NPC 270 degrees about Y. The following lines then clear its cells to -1,
        // record its row and start it moving. The reference speeds keep the configured walk values
        // for later restoring, and the freeze speeds subtract the ice tower percentage. For
        // example, walkSpeed 2 with _icetower_percentslowage 30 gives 2 - 2*30/100 = 1.4.
        someHorse.transform.Rotate((float)0, (float)270, (float)0);
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).cellForward = -1;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).cellBackward = -1;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).row = randomRow;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).isMoving = true;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).etalonWalkAnimationSpeed = ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).etalonWalkSpeed = ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkSpeed;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).someFreezeWalkAnimationSpeed = ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed - ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed * Global._icetower_percentslowage / 100f;
        ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).someFreezeWalkSpeed = ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkSpeed - ((s_NpcParams)(object)someHorse.GetComponent(typeof(s_NpcParams))).walkSpeed * Global._icetower_percentslowage / 100f;
        // The idle animation uses the same type-to-controller dispatch as setStart above, so both
        // must stay in step when a new creature type gets its own controller.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"froggnome")) ((s_CreatureFrogAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureFrogAnimationController))).setIdleAnimation(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"dwarf")) ((s_CreatureDwarfAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureDwarfAnimationController))).setIdleAnimation(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"dreven")) ((s_CreatureDrevenAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureDrevenAnimationController))).setIdleAnimation(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"jackpumpkinhead")) ((s_CreatureJackPumpkinheadAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureJackPumpkinheadAnimationController))).setIdleAnimation(); else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"kinggnome")) ((s_CreatureKingGnomeAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureKingGnomeAnimationController))).setIdleAnimation(); else ((s_CreatureAnimationController)(object)someHorse.GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
        // SendMessage calls the named method on every MonoBehaviour attached to the globalBus
        // object, passing the new NPC object as its argument.
        Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy", (object)someHorse);
        // NPCs are registered per row in Global._mobs, under the row number as a string and then
        // the random name built above. That name is "npc_" plus a four-digit number, an underscore
        // and two more four-digit numbers joined. The row's table must already exist. If a name
        // repeats, the existing entry is reused and its values overwritten.
        if (!(Global._mobs[(object)randomRow.ToString()] as System.Collections.Hashtable).ContainsKey((object)((UnityEngine.Object)someHorse).name)) (Global._mobs[(object)randomRow.ToString()] as System.Collections.Hashtable).Add((object)((UnityEngine.Object)someHorse).name, (object)new System.Collections.Hashtable());
        ((Global._mobs[(object)randomRow.ToString()] as System.Collections.Hashtable)[(object)((UnityEngine.Object)someHorse).name] as System.Collections.Hashtable)[(object)"hash"] = (object)someMob;
        ((Global._mobs[(object)randomRow.ToString()] as System.Collections.Hashtable)[(object)((UnityEngine.Object)someHorse).name] as System.Collections.Hashtable)[(object)"go"] = (object)someHorse;
        // Sends the bus a two-item array, the group name "newbattlenpcs" and the NPC, through a
        // message for adding it to that group.
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", (object)new UnityScript.Lang.Array(new object[]{"newbattlenpcs", someHorse}));
        // Each spawned "wooddrummer" pushes one true onto Global._drummersLive, so that array's
        // length grows by one per live drummer spawned.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(someMob[(object)"type"], (object)"wooddrummer")) Global._drummersLive.Push((object)true);
    }
    /// <summary>
    /// Looks up "npcname:param" in Global._configNPCS, with ":" as the path separator for both the
    /// presence test and the fetch. For example, ("dwarf","health") checks the key "dwarf:health".
    /// A missing key returns an empty string, so callers cannot tell an absent entry from one whose
    /// value is empty.
    /// </summary>
    private string _getConfigNpcsParamHelper(string npcname, string param) {
        string result;
        // Testing presence first means _getValueByKeys is only called for keys that _containskeys
        // reports as present.
        if (Global._containskeys(Global._configNPCS, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(npcname, ":"), param), ":")) {
            object value = Global._getValueByKeys(Global._configNPCS, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(npcname, ":"), param), ":");
            // Non-string config values are coerced to string, so numeric entries reach the callers
            // as text for them to parse.
            if (!(value is string)) value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
            result = (string)value;
        } else result = string.Empty;
        return result;
    }
    /// <summary>
    /// Loads the current level's entry from Global._gameLevels, keyed by the level number as a
    /// string. It reads the waves, the right-side deck, the row count and the slot count into
    /// Global, then totals the wave sizes and marks the huge waves.
    /// </summary>
    private void generateBattleWaves() {
        object levelWaves = (Global._gameLevels[(object)Global._userCurrentLevel.ToString()] as System.Collections.Hashtable)[(object)"waves"];
        if (!(levelWaves is UnityScript.Lang.Array)) levelWaves = Boo.Lang.Runtime.RuntimeServices.Coerce(levelWaves, typeof(UnityScript.Lang.Array));
        Global._battleWaves = (UnityScript.Lang.Array)levelWaves;
        object levelCards = (Global._gameLevels[(object)Global._userCurrentLevel.ToString()] as System.Collections.Hashtable)[(object)"cards"];
        if (!(levelCards is System.Collections.Hashtable)) levelCards = Boo.Lang.Runtime.RuntimeServices.Coerce(levelCards, typeof(System.Collections.Hashtable));
        Global._battleRightDeck = (System.Collections.Hashtable)levelCards;
        Global.mapRows = Boo.Lang.Runtime.RuntimeServices.UnboxInt32((Global._gameLevels[(object)Global._userCurrentLevel.ToString()] as System.Collections.Hashtable)[(object)"map"]);
        Global._systemSLOTS = Boo.Lang.Runtime.RuntimeServices.UnboxInt32((Global._gameLevels[(object)Global._userCurrentLevel.ToString()] as System.Collections.Hashtable)[(object)"slots"]);
        // The deck width grows by 112 per slot from 5 to 8 slots: 555, 667, 779, 891. Counts below
        // 5 use the 5-slot width and counts above 8 use the 8-slot width.
        if (Global._systemSLOTS <= 5) Global._mobile_width_battledeck = 555; else if (Global._systemSLOTS == 6) Global._mobile_width_battledeck = 667; else if (Global._systemSLOTS == 7) Global._mobile_width_battledeck = 779; else if (Global._systemSLOTS >= 8) Global._mobile_width_battledeck = 891;
        // The outgoing counters and flags are reset here so a new battle does not carry over
        // progress from the last one.
        Global._currentOutGoingNpcsFromWaves = 0;
        Global._currentOutGoingNpcsFromWavesScreen = 0;
        Global._maxNpcsInWaves = 0;
        Global._flagsWaves = new UnityScript.Lang.Array();
        UnityScript.Lang.Array wave;
        System.Collections.IEnumerator wavesEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)Global._battleWaves);
        while (wavesEnumerator.MoveNext()) {
            object currentWave = wavesEnumerator.Current;
            if (!(currentWave is UnityScript.Lang.Array)) currentWave = Boo.Lang.Runtime.RuntimeServices.Coerce(currentWave, typeof(UnityScript.Lang.Array));
            wave = (UnityScript.Lang.Array)currentWave;
            // A wave is huge when its first entry has a true "isHuge" flag. The flag position is
            // the running NPC total before this wave, times 10, so it marks where the huge wave
            // starts. For example, waves of sizes 3 and 5 with the second huge push 30.
            if ((wave[0] as System.Collections.Hashtable).ContainsKey((object)"isHuge") && Boo.Lang.Runtime.RuntimeServices.ToBool((wave[0] as System.Collections.Hashtable)[(object)"isHuge"])) Global._flagsWaves.Push((object)(Global._maxNpcsInWaves * 10));
            // The total counts one per entry in each wave. With sizes 3 and 5 it becomes 8 before
            // scaling.
            Global._maxNpcsInWaves += wave.length;
            UnityScript.Lang.UnityRuntimeServices.Update(wavesEnumerator, (object)wave);
        }
        // Scaling the total by 10 keeps it in the same units as the flag positions. In the example
        // above, the flags [30] sit against a maximum of 80.
        Global._maxNpcsInWaves *= 10;
    }
    /// <summary>
    /// Removes every card in the battle deck whose type equals bc's type, including any duplicates.
    /// It does this by rebuilding the deck from the cards that differ. With an empty deck nothing
    /// happens, including no sound and no hash removal.
    /// </summary>
    public virtual void c_GameController_Battle_command_UnSetBattleCard(System.Collections.Hashtable bc) {
        if (Global._battleDeck.length > 0) {
            Global._playUI("sound_ui_takeItem");
            UnityScript.Lang.Array remainingDeck = new UnityScript.Lang.Array();
            System.Collections.Hashtable card;
            System.Collections.IEnumerator deckEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)Global._battleDeck);
            while (deckEnumerator.MoveNext()) {
                object currentCard = deckEnumerator.Current;
                if (!(currentCard is System.Collections.Hashtable)) currentCard = Boo.Lang.Runtime.RuntimeServices.Coerce(currentCard, typeof(System.Collections.Hashtable));
                card = (System.Collections.Hashtable)currentCard;
                // Cards are matched only by their "type" value, not by identity, so a different
                // hashtable with the same type is removed too.
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bc[(object)"type"], card[(object)"type"])) {
                    remainingDeck.Push((object)card);
                    UnityScript.Lang.UnityRuntimeServices.Update(deckEnumerator, (object)card);
                }
            }
            // The type is dropped from _battleDeckHash so that a later SetBattleCard of the same
            // type can add it again.
            Global._battleDeckHash.Remove(bc[(object)"type"]);
            Global._battleDeck = remainingDeck;
        }
    }
    /// <summary>
    /// Adds bc to the battle deck only while the deck holds fewer cards than the level's slot
    /// count. A full deck ignores the request silently, with no sound.
    /// </summary>
    public virtual void c_GameController_Battle_command_SetBattleCard(System.Collections.Hashtable bc) {
        if (Global._battleDeck.length < Global._systemSLOTS) {
            Global._playUI("sound_ui_takeItem");
            // A type listed in Global._configCOOLDOWNS starts at bc's own "cooldown" value. Any
            // other type starts at the string "0", so the stored value is text, not a number.
            if (Global._configCOOLDOWNS.ContainsKey(bc[(object)"type"])) bc[(object)"currentcooldown"] = bc[(object)"cooldown"]; else bc[(object)"currentcooldown"] = (object)"0";
            Global._battleDeck.Push((object)bc);
            // bc's type must not already be in _battleDeckHash, since Hashtable.Add throws on a
            // duplicate key.
            Global._battleDeckHash.Add(bc[(object)"type"], (object)bc);
        }
    }
}
