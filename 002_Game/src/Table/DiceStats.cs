/*
 * Builds per-player dice statistics from the server's roll history. Start registers a message
 * handler and then requests "DiceRolls". The reply carries a serialized DiceRollsList, which
 * FillData groups by user and by face count into PlayerRollerData entries with per-face hit
 * counts. Three display flags are copied into observables on every model change. Their toggle
 * actions are bound after base.Start runs, and OnDestroy removes the handler.
 */
using System;
using System.Collections.Generic;
using Framework.Common;
using Framework.Common.Data;
using Framework.Common.Mvvm;
using Framework.Mvvm;
using Game.Common.BinaryData;
using Game.Common.Data;
using Game.Data;
using Game.Multiplayer;
using UnityEngine;
using Game.Chat;
using Framework.Text;
using Game.Languages;
using Game.Common;
using Framework.Extensions;
using Framework.Data;

namespace Game.Table
{
	public class DiceStats : ViewModelService<DiceStatsModel, DiceStatsService>
	{
		private ObservableList<PlayerRollerData> _playersRolls;
		private Observable<bool> _hasRolls;
		private Observable<bool> _tallyUpDiceResults;
		private ObservableAction _toggleTallyUpDiceResults;
		private Observable<bool> _tallyDownDiceResults;
		private ObservableAction _toggleTallyDownDiceResults;
		private Observable<bool> _showDiceSum;
		private ObservableAction _toggleShowDiceSum;
		private IMultiplayerServerService _multiplayer;

		public DiceStats()
		{
			AddObservable(nameof(_playersRolls), out _playersRolls);
			AddObservable(nameof(_hasRolls), out _hasRolls);
			AddObservable(nameof(_tallyUpDiceResults), out _tallyUpDiceResults);
			AddObservable(nameof(_toggleTallyUpDiceResults), out _toggleTallyUpDiceResults);
			AddObservable(nameof(_tallyDownDiceResults), out _tallyDownDiceResults);
			AddObservable(nameof(_toggleTallyDownDiceResults), out _toggleTallyDownDiceResults);
			AddObservable(nameof(_showDiceSum), out _showDiceSum);
			AddObservable(nameof(_toggleShowDiceSum), out _toggleShowDiceSum);
		}

		protected override void OnModelChange()
		{
			// Copies the three stored display flags into the bound observables.
			_tallyUpDiceResults.Value = M.TallyUpDiceResults;
			_tallyDownDiceResults.Value = M.TallyDownDiceResults;
			_showDiceSum.Value = M.ShowDiceSum;
		}

		protected override void OnServiceInitialized()
		{

		}

		protected override void Start()
		{
			_multiplayer = Locator.Get<IMultiplayerServerService>();
			// The handler is registered before the request goes out, so the reply is not missed.
			_multiplayer.SetOnMessageDelegate(OnMultiplayerMessage, true);
			_multiplayer.SendMessage("DiceRolls", new object[] { });
			base.Start();
			_toggleTallyUpDiceResults.Value = S.ToggleTallyUpDiceResults;
			_toggleTallyDownDiceResults.Value = S.ToggleTallyDownDiceResults;
			_toggleShowDiceSum.Value = S.ToggleShowDiceSum;
		}



		private void OnMultiplayerMessage(object sender, PlayerIOClient.Message message)
		{
			if (message.Type == "DiceRolls")
			{
				// The first message argument is a byte array that is deserialized into the roll
				// list.
				DiceRollsList diceRolls = message.GetByteArray(0).GetObject<DiceRollsList>();
				FillData(diceRolls);
			}
		}

		private void FillData(DiceRollsList diceRolls)
		{
			// A null list, a null roll collection or an empty one each clear _hasRolls and leave
			// _playersRolls as it was.
			if (diceRolls != null && diceRolls.diceRolls?.Count > 0)
			{
				_hasRolls.Value = true;
				// Maps user ids to names from the chat player list; if an id repeats, the last
				// name wins.
				var userIdNames = new Dictionary<int, string>();
				foreach (PlayerBasicData player in Locator.Get<ChatService>().Model.Players)
				{
					userIdNames[player.id] = player.username;
				}

				Dictionary<int, PlayerRollerData> diceRollDictionary = new Dictionary<int, PlayerRollerData>();

				foreach (var diceRollData in diceRolls.diceRolls)
				{
					// A user who is not in the player list is shown as "UserId: N" instead of a
					// name.
					string playerName = string.Format("UserId: {0}", diceRollData.userId);
					if (userIdNames.ContainsKey(diceRollData.userId))
					{
						playerName = userIdNames[diceRollData.userId];
					}
					if (!diceRollDictionary.ContainsKey(diceRollData.userId))
					{
						diceRollDictionary[diceRollData.userId] = new PlayerRollerData()
						{
							username = playerName,
							diceRollOccurrences = new Dictionary<int, DiceRollOccurrencesData>()
						};
					}

					// Each user gets one occurrences entry per face count, pre-filled with one
					// zero per face, so a d6 starts as six zeros.
					if (!diceRollDictionary[diceRollData.userId].diceRollOccurrences.ContainsKey(diceRollData.faces))
					{
						diceRollDictionary[diceRollData.userId].diceRollOccurrences[diceRollData.faces] = new DiceRollOccurrencesData()
						{
							faces = diceRollData.faces,
							occurrences = new List<int>(new int[diceRollData.faces])
						};
					}

					// amount counts dice, not roll events: two rolls of 3d6 add 6.
					diceRollDictionary[diceRollData.userId].diceRollOccurrences[diceRollData.faces].amount += diceRollData.results.Count;
					foreach (int dieRoll in diceRollData.results)
					{
						// Results are 1-based and must lie in 1..faces; a 4 on a d6 increments
						// occurrences[3].
						diceRollDictionary[diceRollData.userId].diceRollOccurrences[diceRollData.faces].occurrences[dieRoll - 1]++;
					}
				}

				// Flattened into a list in dictionary enumeration order.
				List<PlayerRollerData> playerRollerData = new List<PlayerRollerData>();
				foreach (KeyValuePair<int, PlayerRollerData> kv in diceRollDictionary)
				{
					playerRollerData.Add(kv.Value);
				}

				_playersRolls.Value = playerRollerData;
			}
			else
			{
				_hasRolls.Value = false;
			}
		}

		protected override void OnDestroy()
		{
			_multiplayer.SetOnMessageDelegate(OnMultiplayerMessage, false);
			base.OnDestroy();
		}
	}
}
