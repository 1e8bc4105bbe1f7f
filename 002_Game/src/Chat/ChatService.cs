/*
 * Keeps the chat's player list in step with the room server. The constructor subscribes to the
 * server's messages, so the multiplayer service must already be registered in Locator.
 */
using Framework.Common;
using Game.Data;
using Game.Multiplayer;
using PlayerIOClient;

namespace Game.Chat
{
    public class ChatService
    {
        public ChatModel Model { get; } = new ChatModel();

        public ChatService()
        {
            Locator.Get<IMultiplayerServerService>().SetOnMessageDelegate(OnMessage, true);
        }

        private void OnMessage(object sender, Message message)
        {
            if (message.Type != "PlayerJoined" && message.Type != "PlayerLeft")
                return;
            // Removing by id first makes a repeated join replace the entry rather than duplicate
            // it. A leave for an unknown id still raises a change.
            Model.Players.RemoveAll(p => p.id == message.GetInt(0));
            if (message.Type == "PlayerJoined")
                Model.Players.Add(new PlayerBasicData { id = message.GetInt(0), username = message.GetString(1), isSpectator = message.GetBoolean(2) });
            Model.RaiseChange();
        }
    }
}
