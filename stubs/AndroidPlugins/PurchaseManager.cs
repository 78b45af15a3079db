// Stand-in for the billing plug-in's Java class com.telnorel.mmpurchasemanager.MMPurchaseManager:
// a store that is there but where nothing is paid. It knows no products and owns none: a price list
// request fails with ItemsNotFound, and a purchase attempt fails with TransactionFailed. Both answer
// the callback object by UnitySendMessage, as the plug-in does: onMMPurchaseFailed("productID\ncode")
// and onMMPriceListFailed("code") (the codes of MMPurchaseManagerPurchaseFailedCode and
// MMPurchaseManagerProductListFailedCode). No purchase ever succeeds.
namespace AndroidPlugins
{
    internal static class PurchaseManager
    {
        internal const string JavaClass = "com.telnorel.mmpurchasemanager.MMPurchaseManager";

        const string Separator = "\n";
        const int TransactionFailed = 2;
        const int ItemsNotFound = 2;

        static string publicKey;

        public static void registorPublicKey(string base64EncodedPublicKey)
        {
            publicKey = base64EncodedPublicKey;
        }

        public static void purchaseWithProductID(string productID, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMPurchaseFailed", productID + Separator + TransactionFailed);
        }

        public static void priceListWithProductIDs(string[] productIDs, int itemCount, string callbackObjectName)
        {
            UnityPlayer.UnitySendMessage(callbackObjectName, "onMMPriceListFailed", ItemsNotFound.ToString());
        }
    }
}
