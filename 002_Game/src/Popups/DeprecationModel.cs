/*
 * Immutable popup data: a deprecation message and whether the deprecation is hard.
 */
namespace Game.Popups
{
    public class DeprecationModel
    {
        public string Message { get; }
        public bool IsHard { get; }

        public DeprecationModel(string message, bool isHard)
        {
            Message = message;
            IsHard = isHard;
        }
    }
}
