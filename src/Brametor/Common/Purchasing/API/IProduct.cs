/*
 * Store product text: id, title, description, and price as a string.
 */
namespace Brametor.Common.Purchasing.API
{
    public interface IProduct
    {
        string ProductId { get; }
        string Title { get; }
        string Description { get; }
        string Price { get; }
    }
}
