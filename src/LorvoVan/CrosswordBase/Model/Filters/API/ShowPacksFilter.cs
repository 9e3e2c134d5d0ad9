/*
 * Three pack list filters: all packs, only uncompleted packs or only completed packs.
 */
namespace LorvoVan.CrosswordBase.Model.Filters.API
{
    public enum ShowPacksFilter
    {
        All,
        Uncompleted,
        Completed
    }
}
