/*
 * Exposes a single unique identifier string.
 */
namespace Brametor.Common.UniqueIdentifier.API
{
    public interface IUniqueIdentifierProvider
    {
        string UniqueIdentifier { get; }
    }
}
