/*
 * The constructor registers with TickerController, so Update passes each queued message of the
 * connection to the subscribed handlers. GetRooms and Connect are the virtual points that
 * subclasses replace. In this class both go through GetClient, which needs a signed-in user in the
 * data service.
 */
using System;
using Framework.Common;
using Framework.Ticker;
using Game.Data;
using PlayerIOClient;
using UnityEngine;

namespace Game.Multiplayer
{
    /// <summary>
    /// The signed-in user's link to the room server; the room's messages are pumped once a frame.
    /// </summary>
    public class MultiplayerServerService : IMultiplayerServerService, IUpdate
    {
        private Client _client;
        private Connection _connection;
        private Action<object, Message> _onMessage;

        public MultiplayerServerService()
        {
            TickerController.AddUpdateable(this);
        }

        public void ListRooms(string roomType, Action<RoomInfo[]> onSuccess, Action<PlayerIOError> onError)
        {
            RoomInfo[] rooms;
            try
            {
                rooms = GetRooms(roomType);
            }
            catch (PlayerIOError error)
            {
                // Only PlayerIOError is caught; any other exception reaches the caller and neither
                // callback runs.
                onError?.Invoke(error);
                return;
            }
            onSuccess?.Invoke(rooms);
        }

        public void JoinRoom(string roomId, string password, Action<bool> onJoined)
        {
            // Joining always drops the current connection first, so a failed join leaves none and
            // reports false.
            Logout();
            try
            {
                _connection = Connect(roomId, password);
            }
            catch (PlayerIOError error)
            {
                Debug.LogWarning(error.Message);
            }
            onJoined?.Invoke(_connection != null);
        }

        public void SendMessage(string type, params object[] args)
        {
            // Without a connection, the message is dropped silently.
            _connection?.Send(type, args);
        }

        public void SetOnMessageDelegate(Action<object, Message> handler, bool add)
        {
            if (add)
                _onMessage += handler;
            else
                _onMessage -= handler;
        }

        public void Logout()
        {
            _connection?.Disconnect();
            _connection = null;
            _client = null;
        }

        public void Update()
        {
            var connection = _connection;
            // Stops when the queue is empty, or when a handler has replaced or dropped the
            // connection, for example by calling JoinRoom or Logout. No further message from the
            // old connection is then delivered.
            while (connection == _connection && connection != null && connection.TryReceive(out var message))
                _onMessage?.Invoke(connection, message);
        }

        protected virtual RoomInfo[] GetRooms(string roomType)
        {
            return GetClient().ListRooms(roomType);
        }

        protected virtual Connection Connect(string roomId, string password)
        {
            return GetClient().JoinRoom(roomId, password);
        }

        private Client GetClient()
        {
            var user = Locator.Get<IDataService>().UserData ?? throw new PlayerIOError("Not signed in");
            // The client is reused while the signed-in user id stays the same, and rebuilt when
            // another user signs in.
            if (_client?.UserId != user.id)
                _client = new Client(user.id, user.username);
            return _client;
        }
    }
}
