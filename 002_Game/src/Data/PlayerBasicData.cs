/*
 * A room player's id, username and spectator flag, as read from join messages.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class PlayerBasicData
    {
        public int id;
        public string username;
        public bool isSpectator;
    }
}
