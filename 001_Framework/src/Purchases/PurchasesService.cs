// Stands in for the billing service (in-app purchases): it answers unpaid, nothing here makes a purchase pass.
namespace Framework.Purchases
{
    public class PurchasesService : IPurchasesService
    {
    }
}
