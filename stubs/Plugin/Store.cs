// Stand-in for the in-app purchase store: Buy prints one line on Host.Out and answers unpaid.
// Only a test's own code sets AnswerPaid to make it answer paid.
namespace Purchasing
{
    public static class Store
    {
        public static bool AnswerPaid;

        public static void Buy(string productId, System.Action<bool, string> done)
        {
            UnityEngine.Host.Out.WriteLine("store: " + productId + (AnswerPaid ? " paid" : " unpaid"));
            done(AnswerPaid, AnswerPaid ? null : "not paid");
        }
    }
}
