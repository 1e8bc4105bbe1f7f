/*
 * Each toggle flips one flag and stores it under the model's preference key. It assigns the store
 * call's return value back to the model and raises a change so bound views refresh.
 */
using Framework.Mvvm;
using Framework.Data;

namespace Game.Table
{
	public class DiceStatsService : ModelService<DiceStatsModel>
	{
		public void ToggleTallyUpDiceResults()
		{
			Model.TallyUpDiceResults = PlayerPrefsProxy.SetBool(DiceStatsModel.TALLY_UP_DICE_RESULTS, !Model.TallyUpDiceResults);
			Model.RaiseChange();
		}

		public void ToggleTallyDownDiceResults()
		{
			Model.TallyDownDiceResults = PlayerPrefsProxy.SetBool(DiceStatsModel.TALLY_DOWN_DICE_RESULTS, !Model.TallyDownDiceResults);
			Model.RaiseChange();
		}

		public void ToggleShowDiceSum()
		{
			Model.ShowDiceSum = PlayerPrefsProxy.SetBool(DiceStatsModel.SHOW_DICE_SUM, !Model.ShowDiceSum);
			Model.RaiseChange();
		}

	}
}
