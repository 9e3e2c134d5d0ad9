/*
 * Declares an appearance identified by Id, with a separate display name.
 */
namespace LorvoVan.CrosswordBase.Model.Appearance.API
{
    public interface IGameplayAppearance
    {
        string Id { get; }
        string DisplayName { get; }
    }
}
