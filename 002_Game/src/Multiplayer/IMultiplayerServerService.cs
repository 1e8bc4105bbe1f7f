/*
 * Room-server contract: list and join rooms, send messages, subscribe to received ones, and drop
 * the connection. onJoined reports whether a connection was made.
 */
using System;
using PlayerIOClient;

namespace Game.Multiplayer
{
    public interface IMultiplayerServerService
    {
        void ListRooms(string roomType, Action<RoomInfo[]> onSuccess, Action<PlayerIOError> onError);
        void JoinRoom(string roomId, string password, Action<bool> onJoined);
        void SendMessage(string type, params object[] args);
        void SetOnMessageDelegate(Action<object, Message> handler, bool add);
        void Logout();
    }
}
