/*
 * Reads a DiceRollsList from a binary stream and throws for any other type. The layout is a roll
 * count, then for each roll userId, faces, a result count and the results, all as little-endian
 * 32-bit ints. For example, 1,7,6,2,3,5 gives one roll by user 7 with faces 6 and results 3 and 5.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Framework.Common.Data;

namespace Game.Common.BinaryData.Generated
{
    public class GameBinaryDataConverterGeneratedParsers : IBinaryDataConverterGeneratedParsers
    {
        public object Parse(Type type, BinaryReader reader)
        {
            if (type != typeof(DiceRollsList))
                throw new NotSupportedException("No binary parser for " + type);
            var list = new DiceRollsList { diceRolls = new List<DiceRollData>() };
            for (int i = 0, count = reader.ReadInt32(); i < count; i++)
            {
                var roll = new DiceRollData { userId = reader.ReadInt32(), faces = reader.ReadInt32(), results = new List<int>() };
                for (int j = 0, results = reader.ReadInt32(); j < results; j++)
                    roll.results.Add(reader.ReadInt32());
                list.diceRolls.Add(roll);
            }
            return list;
        }
    }
}
