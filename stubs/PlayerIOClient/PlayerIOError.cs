// Stand-in for Player.IO's PlayerIOError (PlayerIOClient SDK).
using System;

namespace PlayerIOClient
{
    public class PlayerIOError : Exception
    {
        public PlayerIOError(string message) : base(message)
        {
        }
    }
}
