// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): the kinds of product only; nothing
// here sells anything.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
