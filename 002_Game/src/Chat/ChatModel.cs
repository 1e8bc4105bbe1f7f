/*
 * Players now in the room, kept in step by ChatService from join and leave messages.
 */
using System.Collections.Generic;
using Framework.Common.Mvvm;
using Game.Data;

namespace Game.Chat
{
    public class ChatModel : ObservableModel
    {
        public List<PlayerBasicData> Players { get; } = new List<PlayerBasicData>();
    }
}
