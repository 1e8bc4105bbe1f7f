/*
 * Lets a byte array decode itself through the parser registered in Locator.
 */
namespace Framework.Common.Data
{
    public static class BinaryDataConverterExtensions
    {
        public static T GetObject<T>(this byte[] bytes)
        {
            return Locator.Get<BinaryDataConverterParser>().GetObject<T>(bytes);
        }
    }
}
