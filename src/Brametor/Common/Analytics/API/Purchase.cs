/*
 * Plain data for one purchase, passed to analytics services. The fields are public and have no
 * checks, and ToString prints all seven of them for logging.
 */
namespace Brametor.Common.Analytics.API
{
    public class Purchase
    {
        public Purchase()
        {
        }

        public string TransactionId;
        public string ProductId;
        public PurchaseType Type;
        public string Title;
        public string SourceId;
        public decimal Price;
        public string Currency;

        public override string ToString()
        {
            return string.Format("[Purchase: TransactionId={0}, ProductId={1}, Type={2}, Title={3}, SourceId={4}, Price={5}, Currency={6}]", TransactionId, ProductId, Type, Title, SourceId, Price, Currency);
        }
    }
}
