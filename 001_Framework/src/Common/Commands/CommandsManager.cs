/*
 * An empty class; it declares no members.
 */
namespace Framework.Common.Commands
{
    public class CommandsManager
    {
    }
}
