/*
 * Serializable tally for one die type: faces, an occurrences list and an amount.
 */
using System;
using System.Collections.Generic;

namespace Game.Common.Data
{
    [Serializable]
    public class DiceRollOccurrencesData
    {
        public int faces;
        public List<int> occurrences;
        public int amount;
    }
}
