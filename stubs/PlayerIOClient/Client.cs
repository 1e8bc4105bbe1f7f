// Stand-in for Player.IO's Client (PlayerIOClient SDK), holding the room server's rooms (rooms.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayerIOClient
{
    public class Client
    {
        /// <summary>
        /// Rooms live in this process, read once from rooms.json beside the program and shared by
        /// every Client, unlike Player.IO, whose rooms live on its servers.
        /// </summary>
        private static readonly Dictionary<string, Room> _rooms = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "rooms.json")))
            .Select(r => new Room((string)r["id"], (string)r["roomType"], r["roomData"].ToObject<Dictionary<string, string>>()))
            .ToDictionary(r => r.Id);

        public int UserId { get; }
        public string Username { get; }

        public Client(int userId, string username)
        {
            UserId = userId;
            Username = username;
        }

        public RoomInfo[] ListRooms(string roomType)
        {
            lock (_rooms)
                return _rooms.Values.Where(r => r.RoomType == roomType).Select(r => r.GetInfo()).ToArray();
        }

        public string CreateRoom(string roomType, string name, string password)
        {
            var id = Guid.NewGuid().ToString("N");
            var date = DateTime.Now.ToString("MMMM dd, yyyy - H:mm:ss", CultureInfo.InvariantCulture);
            lock (_rooms)
                _rooms[id] = new Room(id, roomType, new Dictionary<string, string> { { "name", name }, { "date", date }, { "playersNames", "!" + Username }, { "password", password ?? "" } });
            return id;
        }

        public Connection JoinRoom(string roomId, string password, bool isSpectator = false)
        {
            Room room;
            lock (_rooms)
                room = _rooms.GetValueOrDefault(roomId) ?? throw new PlayerIOError("Room not found: " + roomId);
            return room.Join(UserId, Username, password, isSpectator);
        }
    }
}
