/*
 * One prompt's title, message and blocking flag. The LocalizableString constructor localizes both
 * texts once, when the prompt is built, and stores the results as plain strings. It always makes a
 * non-blocking prompt.
 */
using Framework.Common.Text;
using Framework.Text;

namespace Framework.Popups.Message
{
    public class MessagePromptModel
    {
        public string Title;
        public string Message;
        public bool Block;

        public MessagePromptModel(string title, string message, bool block)
        {
            Title = title;
            Message = message;
            Block = block;
        }

        public MessagePromptModel(LocalizableString title, LocalizableString message) : this(title.Localize(), message.Localize(), false)
        {
        }
    }
}
