/*
 * Plain product record whose equality and hash code depend only on ProductId, so records with the
 * same id but different titles or prices are equal.
 */
using Brametor.Common.Purchasing.API;

namespace Brametor.Common.Purchasing.Impl
{
    public class Product : IProduct
    {
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }

        public override string ToString()
        {
            return string.Format("[Product: Title={0}, Description={1}, Price={2}, ProductId={3}]", Title, Description, Price, ProductId);
        }

        public override bool Equals(object obj)
        {
            // An object that isn't an IProduct becomes null here and compares unequal.
            return Equals(obj as IProduct);
        }
        
        public bool Equals(IProduct prod)
        {
            if (ReferenceEquals(prod, null))
                return false;

            // This two-argument call is the static object.Equals, which compares the ids by value
            // and treats two null ids as equal.
            return Equals(ProductId, prod.ProductId);
        }

        public override int GetHashCode()
        {
            // Needs a non-null ProductId; a null id makes this line throw.
            return ProductId.GetHashCode();
        }
    }
}
