// Stand-in for Player.IO's Connection (PlayerIOClient SDK): a link to a room, messages queued.
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class Connection
    {
        private readonly Room _room;
        private readonly Queue<Message> _queue = new Queue<Message>();
        private bool _connected = true;

        public int UserId { get; }
        public string Username { get; }
        public bool IsSpectator { get; }

        internal Connection(Room room, int userId, string username, bool isSpectator)
        {
            _room = room;
            UserId = userId;
            Username = username;
            IsSpectator = isSpectator;
        }

        public void Send(string type, params object[] args)
        {
            if (_connected)
                _room.Receive(this, new Message(type, args));
        }

        /// <summary>
        /// Messages wait here until polled, unlike the SDK's Connection, which pushes them through
        /// its OnMessage event.
        /// </summary>
        public bool TryReceive(out Message message)
        {
            lock (_queue)
                return _queue.TryDequeue(out message);
        }

        public void Disconnect()
        {
            if (_connected)
            {
                _connected = false;
                _room.Leave(this);
            }
        }

        internal void Enqueue(Message message)
        {
            lock (_queue)
                if (_connected)
                    _queue.Enqueue(message);
        }
    }
}
