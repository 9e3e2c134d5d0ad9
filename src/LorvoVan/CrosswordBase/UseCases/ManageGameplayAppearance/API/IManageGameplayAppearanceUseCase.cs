/*
 * Exposes the available gameplay appearances and the user's preferred one, which callers read and
 * assign through the same property.
 */
using LorvoVan.CrosswordBase.Model.Appearance.API;
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.API {

    public interface IManageGameplayAppearanceUseCase {

        IList<IGameplayAppearance> GameplayAppearances { get; }

        IGameplayAppearance UserPreferredGameplayAppearance { get; set; }

    }

}
