/*
 * Chooses what an element's info block shows: Wounds when wounds is above zero, otherwise Info.
 * For example, 0 gives Info, and GetTextByWounds(3) returns "Wounds: 3".
 */
namespace Game.Common.BinaryData
{
    public static class InfoStats
    {
        public enum ShowType
        {
            Info,
            Wounds
        }

        public class InfoBlock
        {
            public ShowType Show;

            public string GetTextByWounds(int wounds)
            {
                return "Wounds: " + wounds;
            }
        }

        public static InfoBlock GetInfoBlock(ElementBinaryData element)
        {
            return new InfoBlock { Show = element.wounds > 0 ? ShowType.Wounds : ShowType.Info };
        }
    }
}
