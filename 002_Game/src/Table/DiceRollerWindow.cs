/*
 * Sends dice roll requests to the multiplayer server and turns the replies into bindable state.
 * Roll and DirectionalRoll send a "Dice" message (player id, face count, dice amount) or a
 * "DirectionalDice" message (player id only). They set _busy, and further rolls are blocked until
 * OnMultiplayerMessage gets a reply of either type. Start resolves the services and registers the
 * handler, and OnDestroy removes it.
 */
using System;
using UnityEngine;
using Framework.Mvvm;
using Framework.Common;
using Framework.Common.Mvvm;
using Game.Common.BinaryData;
using Game.Multiplayer;
using Game.Common;
using Framework.Text;
using Game.Languages;
using Game.Chat;
using Game.Data;
using Game.Common.Data;

namespace Game.Table
{
	public class DiceRollerWindow : ObservableBehaviour
	{
		private ObservableAction _roll;
		private ObservableAction _directionalRoll;
		private Observable<int> _faces;
		private Observable<int> _directionalAngle;
		private ObservableTrigger _directionalAngleTrigger;
		private Observable<string> _directionText;
		private Observable<PaginationModel> _diceAmountPagination;
		private Observable<bool> _busy;
		private ObservableAction _roll_1d6;
		private ObservableAction _roll_2d6;

		private IMultiplayerServerService _multiplayer;
		private IDataService _dataService;

		public DiceRollerWindow()
		{
			AddObservable(nameof(_roll), out _roll).Value = Roll;
			AddObservable(nameof(_directionalRoll), out _directionalRoll).Value = DirectionalRoll;
			AddObservable(nameof(_faces), out _faces, 6);
			AddObservable(nameof(_directionalAngle), out _directionalAngle);
			AddObservable(nameof(_directionalAngleTrigger), out _directionalAngleTrigger);
			AddObservable(nameof(_directionText), out _directionText);
			// Amount selector limited to 1..100 dice; its CurrentValue is the count that Roll
			// sends.
			AddObservable(nameof(_diceAmountPagination), out _diceAmountPagination).Value = new PaginationModel()
			{
				Min = 1,
				Max = 100,
				CurrentValue = 1,
				Name = Words.amount
			};
			AddObservable(nameof(_busy), out _busy);
			AddObservable(nameof(_roll_1d6), out _roll_1d6).Value = Roll_1d6;
			AddObservable(nameof(_roll_2d6), out _roll_2d6).Value = Roll_2d6;
		}

		private void Start()
		{
			_multiplayer = Locator.Get<IMultiplayerServerService>();
			_dataService = Locator.Get<IDataService>();
			_multiplayer.SetOnMessageDelegate(OnMultiplayerMessage, true);
		}

		private void Roll()
		{
			if (!_busy.Value)
			{
				_busy.Value = true;
				// Faces are clamped and written back before sending, so the bound field shows the
				// value actually used: 25 becomes 20 and 1 becomes 2.
				_faces.Value = Mathf.Clamp(_faces.Value, 2, 20);
				_multiplayer.SendMessage("Dice", _dataService.UserData.id, _faces.Value, _diceAmountPagination.Value.CurrentValue);
			}
		}

		private void Roll_1d6()
		{
			if (!_busy.Value)
			{
				// Fixed roll of one six-sided die; the services are resolved at call time instead
				// of read from the cached fields.
				Locator.Get<IMultiplayerServerService>().SendMessage("Dice",
					Locator.Get<IDataService>().UserData.id, 6, 1);
			}
		}

		private void Roll_2d6()
		{
			if (!_busy.Value)
			{
				Locator.Get<IMultiplayerServerService>().SendMessage("Dice",
					Locator.Get<IDataService>().UserData.id, 6, 2);
			}
		}

		private void DirectionalRoll()
		{
			if (!_busy.Value)
			{
				_busy.Value = true;
				_multiplayer.SendMessage("DirectionalDice", _dataService.UserData.id);
			}
		}

		private void OnMultiplayerMessage(object sender, PlayerIOClient.Message message)
		{
			if (message.Type == "Dice")
			{
				_busy.Value = false;
			}
			else if (message.Type == "DirectionalDice")
			{
				_busy.Value = false;

				// Index 1 holds the angle and index 2 the hit flag; index 0 is not read here.
				var angle = message.GetInt(1);

				var isHit = message.GetBoolean(2);
				_directionalAngle.Value = angle;

				// For angle 45 with a hit, the label is "45°", a space, then the localized hit
				// word.
				var text = angle.ToString() + "°";
				if (isHit)
				{
					text += " " + Words.andHit.Localize();
				}
				_directionText.Value = text;
				// Fired after both the angle and the text are set, so listeners see the new values
				// together.
				_directionalAngleTrigger.Invoke();

			}
		}

		private void OnDestroy()
		{
			_multiplayer.SetOnMessageDelegate(OnMultiplayerMessage, false);
		}
	}
}
