/*
 * Declares two handlers, one for user product changes and one for pack index changes.
 */
namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IUpdateUserPacksUseCase
    {
        void HandleUserProductsChanged();
        void HandlePackIndexChanged();
    }
}
