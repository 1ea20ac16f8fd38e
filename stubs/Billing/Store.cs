// Stands in for the store's billing service (in-app purchases for money), which PurchaseManager
// asks to charge the player for a product. There is no store here: every purchase answers unpaid,
// unless a test's own call to setAnswersPaid makes it answer paid. The game never calls that.

namespace Billing
{
    public static class Store
    {
        private static bool answersPaid;

        /// <summary>
        /// For tests only: whether later purchases answer paid.
        /// </summary>
        public static void setAnswersPaid(bool _isPaid)
        {
            answersPaid = _isPaid;
        }

        /// <summary>
        /// Asks to charge the player for the product; true when it was paid.
        /// </summary>
        public static bool purchase(string _productId)
        {
            return answersPaid;
        }
    }
}
