/*
 * Joins a multiplayer room through the server service, emptying the chat model's player list
 * first; a failed join shows a localized error prompt, and the caller's callback, if given, gets
 * the result either way.
 */
using System;
using Framework.Common;
using Framework.Popups.Message;
using Framework.Text;
using Game.Chat;
using Game.Languages;

namespace Game.Multiplayer
{
    public static class PlayerIOHelper
    {
        public static void JoinRoom(string roomId, string roomName, string password, Action<bool> onJoined)
        {
            // The chat service listens before the join, so it hears of the room's players.
            Locator.Get<ChatService>().Model.Players.Clear();
            Locator.Get<IMultiplayerServerService>().JoinRoom(roomId, password, joined =>
            {
                if (!joined)
                    Locator.Get<MessagePromptDeliveryService>().Deliver(Words.MULTIPLAYER_ERROR_JOIN.Localize());
                onJoined?.Invoke(joined);
            });
        }
    }
}
