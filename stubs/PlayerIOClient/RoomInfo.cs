// Stand-in for Player.IO's RoomInfo (PlayerIOClient SDK).
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class RoomInfo
    {
        public string Id { get; set; }
        public Dictionary<string, string> RoomData { get; set; }
        public int OnlineUsers { get; set; }
    }
}
