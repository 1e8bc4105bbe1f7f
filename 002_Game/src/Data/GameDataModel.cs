/*
 * Root of the serializable game data, holding the game configs.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class GameDataModel
    {
        public GameConfigsDataModel game_configs;
    }
}
