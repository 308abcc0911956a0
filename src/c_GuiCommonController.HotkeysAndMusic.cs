/*
 * Handles keyboard shortcuts for battle and interface toggles, and plays looping background music
 * for three menu screens. check_hotkeys reads the modifier keys and key releases. It toggles
 * global display flags, switches the cursor between repair and select modes, or passes a digit key
 * to _selectCardInPositionOnDeck. That method checks a deck card's stock, mana and cooldown before
 * making it the held card or firing it as a spell. The card selection and its cursor objects live
 * in shared Global fields, so each path clears them before setting new ones. Each of the three
 * nested generators starts a track, waits, and restarts itself while its screen stays open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class c_GuiCommonController : MonoBehaviour
{
	private void check_hotkeys()
	{
		if (!(Time.time - check_hotkeys_TIME <= 0.4f))
		{
			// Modifier state comes from Event.current, while the keys themselves come from
			// Input.GetKeyUp, which is true only in the frame the key is released.
			Event @event = Event.current;
			if (@event.control && @event.shift)
			{
				if (Global._isBattleGoingRightNow && Input.GetKeyUp(KeyCode.V))
				{
					// The two hint flags are flipped separately rather than set to one shared
					// value, so if they ever differ they stay out of step.
					Global._is_life_hints_on_screen = !Global._is_life_hints_on_screen;
					Global._is_life_hints_on_screen_enemy = !Global._is_life_hints_on_screen_enemy;
					check_hotkeys_TIME = Time.time;
				}
			}
			else if (@event.alt)
			{
				if (Input.GetKeyUp(KeyCode.I))
				{
					Global._is_global_show_interface = !Global._is_global_show_interface;
					check_hotkeys_TIME = Time.time;
				}
			}
			else
			{
				// Repair mode needs at least _REPAIR_COST mana; with less, R is ignored. Any held
				// card or catapult selection is dropped and its cursor objects are destroyed
				// before repair selection is set, so no card cursor lingers in repair mode.
				if (Input.GetKeyUp(KeyCode.R) && Global._system_manacount >= Global._REPAIR_COST)
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					Global._isCurrentSelectedCard = false;
					UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
					UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
					Global._currentSelectedCardHashtable = null;
					Global._isCurrentSelectedCardCatapult = false;
					Global._currentSelectedCardCatapultGO = null;
					UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
					Global.globalBus.SendMessage("c_UpdateController_command_SetRepairSelection");
					Global._GAME_CURSOR = "repair";
				}
				// Cancels the repair context and any card selection and returns to the plain
				// select cursor, with no mana or battle check.
				if (Input.GetKeyUp(KeyCode.E))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					Global._isCurrentSelectedCard = false;
					UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
					UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
					Global._currentSelectedCardHashtable = null;
					Global._isCurrentSelectedCardCatapult = false;
					Global._currentSelectedCardCatapultGO = null;
					UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
					Global._GAME_CURSOR = "select";
				}
				// Keys 1 to 9 pick deck slots 0 to 8, and key 0 picks slot 9. Each one first
				// cancels the repair context, even if the slot then turns out to be empty or
				// unusable.
				if (Input.GetKeyUp(KeyCode.Alpha1))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(0);
				}
				if (Input.GetKeyUp(KeyCode.Alpha2))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(1);
				}
				if (Input.GetKeyUp(KeyCode.Alpha3))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(2);
				}
				if (Input.GetKeyUp(KeyCode.Alpha4))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(3);
				}
				if (Input.GetKeyUp(KeyCode.Alpha5))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(4);
				}
				if (Input.GetKeyUp(KeyCode.Alpha6))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(5);
				}
				if (Input.GetKeyUp(KeyCode.Alpha7))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(6);
				}
				if (Input.GetKeyUp(KeyCode.Alpha8))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(7);
				}
				if (Input.GetKeyUp(KeyCode.Alpha9))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(8);
				}
				if (Input.GetKeyUp(KeyCode.Alpha0))
				{
					Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
					this._selectCardInPositionOnDeck(9);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing when posDeckIndex is at or past the deck length. Entries are coerced to
	/// Hashtable and their values are read as strings; manacost and currentcooldown go through
	/// int.Parse, so a non-numeric value throws FormatException.
	/// </summary>
	private void _selectCardInPositionOnDeck(int posDeckIndex)
	{
		if (Global._battleDeck.length > posDeckIndex)
		{
			object entry = Global._battleDeck[posDeckIndex];
			if (!(entry is Hashtable))
				entry = RuntimeServices.Coerce(entry, typeof(Hashtable));
			Hashtable hashtable = (Hashtable)entry;
			// The money key is pricetype alone, except for unit-priced cards, where the card type
			// is appended. For example, pricetype "unit" with type "wall" gives "unit:wall", while
			// pricetype "gold" stays "gold".
			object moneyType = (!RuntimeServices.EqualityOperator(hashtable["pricetype"], "unit")) ? hashtable["pricetype"] : RuntimeServices.op_Addition(RuntimeServices.op_Addition(hashtable["pricetype"], ":"), hashtable["type"]);
			if (!(moneyType is string))
				moneyType = RuntimeServices.Coerce(moneyType, typeof(string));
			string text = (string)moneyType;
			int num = Global._get_count_of_money_by_type(text);
			// A unit-priced card (a unit or a trap) with stock above zero skips the mana check; one
			// with no stock is rejected, and any other card needs mana of at least its manacost.
			if (!RuntimeServices.EqualityOperator(hashtable["pricetype"], "unit") || num <= 0)
			{
				if (RuntimeServices.EqualityOperator(hashtable["pricetype"], "unit"))
					return;
				int num2 = Global._system_manacount;
				object manacost = hashtable["manacost"];
				if (!(manacost is string))
					manacost = RuntimeServices.Coerce(manacost, typeof(string));
				// Example: with 5 mana and a manacost of "7" the card is refused; with 7 or more
				// mana it goes on to the cooldown check.
				if (num2 < int.Parse((string)manacost))
					return;
			}
			object cooldown = hashtable["currentcooldown"];
			if (!(cooldown is string))
				cooldown = RuntimeServices.Coerce(cooldown, typeof(string));
			// A card whose cooldown is above zero is ignored without feedback. Once it is ready,
			// the previous selection is cleared first, including the spell offset flags. A
			// shoptype outside the five handled ones therefore ends with nothing selected.
			if (int.Parse((string)cooldown) <= 0)
			{
				Global._isCurrentSelectedCard = false;
				UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
				UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
				Global._currentSelectedCardHashtable = null;
				Global._isCurrentSelectedCardCatapult = false;
				Global._currentSelectedCardCatapultGO = null;
				UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
				Global._isSpellFiredWithOffsetByRow = false;
				Global._isSpellFiredWithOffsetByCell = false;
				Global._GAME_CURSOR = "select";
				// Placeable shop types become the held card with a cursor that follows the
				// pointer. Spells are never held; instead the card's table is sent straight to the
				// battle spell handler.
				if (RuntimeServices.EqualityOperator(hashtable["shoptype"], "towers") || RuntimeServices.EqualityOperator(hashtable["shoptype"], "gains") || RuntimeServices.EqualityOperator(hashtable["shoptype"], "traps") || RuntimeServices.EqualityOperator(hashtable["shoptype"], "army"))
				{
					Global._currentSelectedCardHashtable = hashtable;
					// Both cursor prefabs are loaded by the card's type name, placed at z -30 and
					// turned 90 degrees about the y axis. _currentSelectedCardTime records when
					// the selection began.
					Global._currentSelectedCardCursorGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load(RuntimeServices.op_Addition("towers_cursor_", hashtable["type"])), new Vector3(0f, 0f, -30f), Quaternion.identity);
					Global._currentSelectedCardCursorTransparentGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load(RuntimeServices.op_Addition("towers_cursor_transparent_", hashtable["type"])), new Vector3(0f, 0f, -30f), Quaternion.identity);
					Global._currentSelectedCardCursorGO.transform.Rotate(0f, 90f, 0f);
					Global._currentSelectedCardCursorTransparentGO.transform.Rotate(0f, 90f, 0f);
					Global._isCurrentSelectedCard = true;
					Global._currentSelectedCardTime = Time.time;
				}
				else if (RuntimeServices.EqualityOperator(hashtable["shoptype"], "spells"))
					Global.globalBus.SendMessage("c_GameController_BattleSpells_command_SPELL", hashtable);
			}
		}
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Wraps the main menu music coroutine; each enumeration builds a fresh enumerator carrying
	/// isWait and the controller.
	/// </summary>
	[Serializable]
	internal sealed class MainMenuMusicGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// When true, the track is skipped if music is already playing or if it last started less
		/// than 18 seconds ago.
		/// </summary>
		internal bool isWait;

		internal c_GuiCommonController self;

		public MainMenuMusicGenerator(bool isWait, c_GuiCommonController self_)
		{
			this.isWait = isWait;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MainMenuMusicEnumerator(isWait, self);
		}

		[Serializable]
		internal sealed class MainMenuMusicEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal bool isWait;

			internal c_GuiCommonController self;

			public MainMenuMusicEnumerator(bool isWait, c_GuiCommonController self_)
			{
				this.isWait = isWait;
				self = self_;
			}

			/// <summary>
			/// State 1 means finished. State 2 is reached after the wait set by Yield(2, ...), and
			/// the loop then continues only by starting a new coroutine while the Base interface is
			/// still shown. Any other state runs the start step.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (self.currentInterface == CommonGameInterfaces.Base)
						self.StartCoroutine_Auto(self._playMainMenuMusic(true));
					return false;
				}
				if (Global._p_CheckIfMusicPlaying() && isWait)
					return false;
				// With isWait false, both guards are bypassed and the track restarts at once. The
				// chained restart passes true, so repeat plays keep the 18-second spacing.
				if (!(Time.time - self.lastStartMusicMenu >= 18) && isWait)
					return false;
				self.lastStartMusicMenu = Time.time;
				Global._globalmapambient.mute = true;
				Global._playMusic("sound_music_mainmenu");
				// The wait is 18 plus an integer from Random.Range(10, 30), whose upper bound is
				// excluded, giving 28 to 47 seconds.
				return Yield(2, new WaitForSeconds(18 + UnityEngine.Random.Range(10, 30)));
			}
		}
	}

	/// <summary>
	/// Runs the same cycle as the main menu music, but for the credits track. It is timed by
	/// lastStartMusicCredits and chained only while the Credits interface is open.
	/// </summary>
	[Serializable]
	internal sealed class CreditsMusicGenerator : GenericGenerator<WaitForSeconds>
	{
		internal bool isWait;

		internal c_GuiCommonController self;

		public CreditsMusicGenerator(bool isWait, c_GuiCommonController self_)
		{
			this.isWait = isWait;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new CreditsMusicEnumerator(isWait, self);
		}

		[Serializable]
		internal sealed class CreditsMusicEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal bool isWait;

			internal c_GuiCommonController self;

			public CreditsMusicEnumerator(bool isWait, c_GuiCommonController self_)
			{
				this.isWait = isWait;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (self.currentInterface == CommonGameInterfaces.Credits)
						self.StartCoroutine_Auto(self._playCreditsMusic(true));
					return false;
				}
				if (Global._p_CheckIfMusicPlaying() && isWait)
					return false;
				// Each screen keeps its own last-start time, so a recent main menu start does not
				// delay the credits track.
				if (!(Time.time - self.lastStartMusicCredits >= 18) && isWait)
					return false;
				self.lastStartMusicCredits = Time.time;
				Global._globalmapambient.mute = true;
				Global._playMusic("sound_music_credits");
				return Yield(2, new WaitForSeconds(18 + UnityEngine.Random.Range(10, 30)));
			}
		}
	}

	/// <summary>
	/// Runs the same cycle for the deck formation track, timed by lastStartMusicDeck and chained
	/// only while the GenerateDeckBattle interface is open.
	/// </summary>
	[Serializable]
	internal sealed class DeckMusicGenerator : GenericGenerator<WaitForSeconds>
	{
		internal bool isWait;

		internal c_GuiCommonController self;

		public DeckMusicGenerator(bool isWait, c_GuiCommonController self_)
		{
			this.isWait = isWait;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DeckMusicEnumerator(isWait, self);
		}

		[Serializable]
		internal sealed class DeckMusicEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal bool isWait;

			internal c_GuiCommonController self;

			public DeckMusicEnumerator(bool isWait, c_GuiCommonController self_)
			{
				this.isWait = isWait;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (self.currentInterface == CommonGameInterfaces.GenerateDeckBattle)
						self.StartCoroutine_Auto(self._playDeckMusic(true));
					return false;
				}
				if (Global._p_CheckIfMusicPlaying() && isWait)
					return false;
				if (!(Time.time - self.lastStartMusicDeck >= 18) && isWait)
					return false;
				self.lastStartMusicDeck = Time.time;
				// Unlike the other two tracks, this one leaves the global map ambient unmuted.
				Global._globalmapambient.mute = false;
				Global._playMusic("sound_music_deckformation");
				return Yield(2, new WaitForSeconds(18 + UnityEngine.Random.Range(10, 30)));
			}
		}
	}
}
