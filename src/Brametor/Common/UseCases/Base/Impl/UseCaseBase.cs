namespace Brametor.Common.UseCases.Base.Impl
{
    /// <summary>
    /// The common base of the use cases.
    /// </summary>
    public abstract class UseCaseBase
    {
    }
}
