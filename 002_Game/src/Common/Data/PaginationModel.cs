/*
 * A named pager's bounds and current value; nothing here keeps CurrentValue within Min and Max.
 */
using Framework.Common.Text;

namespace Game.Common.Data
{
    public class PaginationModel
    {
        public int Min { get; set; }
        public int Max { get; set; }
        public int CurrentValue { get; set; }
        public LocalizableString Name { get; set; }
    }
}
