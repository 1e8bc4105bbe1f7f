// Stand-in for a room of the game's Player.IO server: players, dice drawn here, messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PlayerIOClient
{
    public class Room
    {
        private readonly Random _random = new Random();
        private readonly Dictionary<string, string> _data;
        private readonly List<Connection> _connections = new List<Connection>();
        private readonly MemoryStream _rolls = new MemoryStream();
        private int _rollsCount;

        public string Id { get; }
        public string RoomType { get; }

        public Room(string id, string roomType, Dictionary<string, string> data)
        {
            Id = id;
            RoomType = roomType;
            _data = data;
        }

        public RoomInfo GetInfo()
        {
            lock (_connections)
            {
                // The password stays in the room, which checks it on join: clients learn only whether there is one.
                var data = _data.Where(d => d.Key != "password").ToDictionary(d => d.Key, d => d.Value);
                data["hasPassword"] = string.IsNullOrEmpty(_data.GetValueOrDefault("password")) ? "false" : "true";
                return new RoomInfo { Id = Id, RoomData = data, OnlineUsers = _connections.Count };
            }
        }

        public Connection Join(int userId, string username, string password, bool isSpectator)
        {
            lock (_connections)
            {
                if (!string.IsNullOrEmpty(_data.GetValueOrDefault("password")) && _data["password"] != password)
                    throw new PlayerIOError("Wrong password");
                var connection = new Connection(this, userId, username, isSpectator);
                _connections.ForEach(c => connection.Enqueue(new Message("PlayerJoined", c.UserId, c.Username, c.IsSpectator)));
                _connections.Add(connection);
                var names = GetNames();
                if (!names.Any(n => n.TrimStart('!') == username))
                    _data["playersNames"] = string.Join(",", names.Append(names.Count == 0 ? "!" + username : username));
                Broadcast(new Message("PlayerJoined", userId, username, isSpectator));
                return connection;
            }
        }

        internal void Leave(Connection connection)
        {
            lock (_connections)
            {
                _connections.Remove(connection);
                _data["playersNames"] = string.Join(",", GetNames().Where(n => n.TrimStart('!') != connection.Username));
                Broadcast(new Message("PlayerLeft", connection.UserId));
            }
        }

        internal void Receive(Connection sender, Message message)
        {
            lock (_connections)
            {
                if (message.Type == "Dice")
                {
                    int faces = message.GetInt(1);
                    var results = new int[message.GetInt(2)];
                    var writer = new BinaryWriter(_rolls);
                    writer.Write(message.GetInt(0));
                    writer.Write(faces);
                    writer.Write(results.Length);
                    for (var i = 0; i < results.Length; i++)
                        writer.Write(results[i] = _random.Next(1, faces + 1));
                    _rollsCount++;
                    Broadcast(new Message("Dice", message.GetInt(0), faces, string.Join(",", results)));
                    Broadcast(GetRolls());
                }
                else if (message.Type == "DirectionalDice")
                    // A scatter die: two of its six faces are hits.
                    Broadcast(new Message("DirectionalDice", message.GetInt(0), _random.Next(360), _random.Next(6) < 2));
                else if (message.Type == "DiceRolls")
                    sender.Enqueue(GetRolls());
            }
        }

        private Message GetRolls()
        {
            return new Message("DiceRolls", BitConverter.GetBytes(_rollsCount).Concat(_rolls.ToArray()).ToArray());
        }

        private List<string> GetNames()
        {
            return _data.GetValueOrDefault("playersNames", "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private void Broadcast(Message message)
        {
            _connections.ForEach(c => c.Enqueue(message));
        }
    }
}
