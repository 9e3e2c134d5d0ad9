namespace Brametor.Common.Ads.API.Managers
{
    /// <summary>
    /// Reports whether ads are removed and removes them.
    /// </summary>
    public interface IAdsStateManager : IAdsStateProvider, IAdsRemover
    {
    }
}
