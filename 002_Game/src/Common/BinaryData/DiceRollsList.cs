/*
 * Wrapper for a list of dice rolls; the binary parser fills it.
 */
using System;
using System.Collections.Generic;

namespace Game.Common.BinaryData
{
    [Serializable]
    public class DiceRollsList
    {
        public List<DiceRollData> diceRolls;
    }
}
