/*
 * Holds an appearance's id and display name, both set once in the constructor and read-only from
 * outside.
 */
using LorvoVan.CrosswordBase.Model.Appearance.API;

namespace LorvoVan.CrosswordBase.Model.Appearance.Impl
{
    public class GameplayAppearance : IGameplayAppearance
    {
        public GameplayAppearance(string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public string Id { get; private set; }

        public string DisplayName { get; private set; }
    }
}
