/*
 * Extends the base AWS manager by exposing an Amazon S3 client.
 */
namespace Brametor.Common.AWS.API.S3
{
    public interface IAWSS3Manager : IAWSManager
    {
        Amazon.S3.IAmazonS3 S3Client { get; }
    }
}
