// Stand-in for the GSSAndroidInApp billing plugin's listener interface (no Unity here): the callbacks PurchaseCoins implements.
namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string productId);
        void RestoreSuccessful();
        void transactionSuccessfulEvent(string productId);
    }
}
