namespace Brametor.Common.AWS.API
{
    /// <summary>
    /// Access to the AWS services.
    /// </summary>
    public interface IAWSManager
    {
    }
}
