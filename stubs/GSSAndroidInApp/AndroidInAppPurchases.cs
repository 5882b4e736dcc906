// Stand-in for the GSSAndroidInApp billing plugin (no Unity here, no store): every purchase request is printed and answered unpaid; it never reports a purchase. Only a test may set AnswerPaid.
using UnityEngine;

namespace GSSAndroidInApp
{
    public static class AndroidInAppPurchases
    {
        // Set only by tests: the store then answers every request paid.
        public static bool AnswerPaid = false;

        public static void PurchaseItem(string productId, IinAppPurchaseEvents listener)
        {
            if (!AnswerPaid)
            {
                Host.Out.WriteLine("[billing] purchase of " + productId + " requested; no store, not paid");
                return;
            }

            Host.Out.WriteLine("[billing] purchase of " + productId + " paid (test)");
            listener.PurchaseSuccessful(productId);
            listener.transactionSuccessfulEvent(productId);
        }
    }
}
