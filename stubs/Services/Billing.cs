// Stand-in for the app store's in-app billing: every purchase answers "not paid". Only a test's
// own call may set testPaid to let purchases succeed; nothing in the game or host sets it.
namespace StandIn.Services
{
    public static class Billing
    {
        public static bool testPaid;
        public static string lastSku { get; private set; }

        public static void Reset()
        {
            testPaid = false;
            lastSku = null;
        }

        public static void Purchase(string sku, System.Action<bool> callback)
        {
            lastSku = sku;
            UnityEngine.Debug.Log("Billing:: purchase " + sku + (testPaid ? " paid" : " not paid"));
            if (callback != null)
                callback(testPaid);
        }
    }
}
