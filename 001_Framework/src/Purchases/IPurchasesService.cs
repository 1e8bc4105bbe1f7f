/*
 * Marker interface for the purchases service; it declares no members.
 */
namespace Framework.Purchases
{
    public interface IPurchasesService
    {
    }
}
