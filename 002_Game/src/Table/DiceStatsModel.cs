/*
 * Holds three display flags for dice statistics, read from stored preferences on construction.
 * Tallying up defaults to on; tallying down and showing the sum default to off.
 */
using Framework.Common.Mvvm;
using Game.Common.Data;
using Framework.Data;

namespace Game.Table
{
	public class DiceStatsModel : ObservableModel
	{
		public bool TallyUpDiceResults { get; set; }
		public bool TallyDownDiceResults { get; set; }
		public bool ShowDiceSum { get; set; }

		/// <summary>
		/// Preference keys, also used by the service that writes the toggled values.
		/// </summary>
		public const string TALLY_UP_DICE_RESULTS = "TALLY_UP_DICE_RESULTS";
		public const string TALLY_DOWN_DICE_RESULTS = "TALLY_DOWN_DICE_RESULTS";
		public const string SHOW_DICE_SUM = "SHOW_DICE_SUM";

		public DiceStatsModel()
		{
			TallyUpDiceResults = PlayerPrefsProxy.GetBool(TALLY_UP_DICE_RESULTS, true);
			TallyDownDiceResults = PlayerPrefsProxy.GetBool(TALLY_DOWN_DICE_RESULTS, false);
			ShowDiceSum = PlayerPrefsProxy.GetBool(SHOW_DICE_SUM, false);
		}


	}
}
