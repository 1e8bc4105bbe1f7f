/*
 * A player's username and dice occurrence tallies, held in a dictionary keyed by int.
 */
using System;
using System.Collections.Generic;

namespace Game.Common.Data
{
    [Serializable]
    public class PlayerRollerData
    {
        public string username;
        public Dictionary<int, DiceRollOccurrencesData> diceRollOccurrences;
    }
}
