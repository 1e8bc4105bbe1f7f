/*
 * Overrides only room listing and connecting. Sending, the per-frame pump and Logout come from
 * MultiplayerServerService.
 */
using System.Collections.Generic;
using Framework.Common;
using Game.Data;
using PlayerIOClient;

namespace Game.Multiplayer
{
    /// <summary>
    /// Needs no room server: one room of its own, in memory.
    /// </summary>
    public class MultiplayerServerMockService : MultiplayerServerService
    {
        private readonly Room _room = new Room("MockRoom", "UB2_v10", new Dictionary<string, string>
        {
            { "name", "Mock room" }, { "date", "January 01, 2024 - 0:00:00" }, { "playersNames", "" }, { "password", "" }
        });

        protected override RoomInfo[] GetRooms(string roomType)
        {
            // Every listing returns the same single room, whatever room type is asked for.
            return new[] { _room.GetInfo() };
        }

        protected override Connection Connect(string roomId, string password)
        {
            var user = Locator.Get<IDataService>().UserData;
            // Without a signed-in user it joins as id 0 named Player, where the base class would
            // throw "Not signed in".
            return _room.Join(user?.id ?? 0, user?.username ?? "Player", password, false);
        }
    }
}
