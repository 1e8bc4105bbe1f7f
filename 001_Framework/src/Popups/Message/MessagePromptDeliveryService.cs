/*
 * Appends prompts to the shared model and raises its change each time. The string overload makes
 * an untitled, non-blocking prompt.
 */
using Framework.Mvvm;

namespace Framework.Popups.Message
{
    public class MessagePromptDeliveryService : ModelService<MessagePromptDeliveryModel>
    {
        public void Deliver(MessagePromptModel prompt)
        {
            Model.Prompts.Add(prompt);
            Model.RaiseChange();
        }

        public void Deliver(string message)
        {
            Deliver(new MessagePromptModel("", message, false));
        }
    }
}
