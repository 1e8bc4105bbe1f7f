/*
 * One roll by a user: a face count and the list of results.
 */
using System;
using System.Collections.Generic;

namespace Game.Common.BinaryData
{
    [Serializable]
    public class DiceRollData
    {
        public int userId;
        public int faces;
        public List<int> results;
    }
}
