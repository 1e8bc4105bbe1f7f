/*
 * List of message prompts delivered to the view, in arrival order.
 */
using System.Collections.Generic;
using Framework.Common.Mvvm;

namespace Framework.Popups.Message
{
    public class MessagePromptDeliveryModel : ObservableModel
    {
        public List<MessagePromptModel> Prompts = new();
    }
}
