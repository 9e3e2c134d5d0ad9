/*
 * Supplies a lazily built Amazon S3 client that signs in with Amazon Cognito identity-pool
 * credentials. Subclasses supply the identity pool ID and the region names for Cognito and S3. The
 * first read of S3Client builds the credentials and then the client, and both are reused on later
 * reads. The constructor switches the AWS SDK's global HTTP transport to UnityWebRequest before
 * any client exists.
 */
using Brametor.Common.AWS.API;
using Amazon.Runtime;
using Amazon.CognitoIdentity;
using Amazon;
using Amazon.S3;
using Brametor.Common.AWS.API.S3;

namespace Brametor.Common.AWS.Impl
{
    public abstract class AWSManager : IAWSManager, IAWSS3Manager
    {
        public const string LorvoVanFilesBucketName = "files.studio.example";
        private Amazon.Runtime.AWSCredentials _credentials;
        private IAmazonS3 _s3Client;

        public AWSManager ()
        {
            // AWSConfigs is process-wide, so this setting applies to every AWS client created
            // afterwards, not only to this instance.
            AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;
        }

        private AWSCredentials Credentials
        {
            get
            {
                if (_credentials == null)
                {
                    // The abstract IdentityPoolId and CognitoPoolRegion are first read here, so
                    // subclasses must return valid values before the first S3Client access.
                    _credentials = new Amazon.CognitoIdentity.CognitoAWSCredentials(IdentityPoolId, Amazon.RegionEndpoint.GetBySystemName(CognitoPoolRegion));
                }

                return _credentials;
            }
        }

        protected abstract string IdentityPoolId
        {
            get;
        }

        protected abstract string CognitoPoolRegion
        {
            get;
        }

        protected abstract string S3Region
        {
            get;
        }

        public IAmazonS3 S3Client
        {
            get
            {
                if (_s3Client == null)
                {
                    _s3Client = new AmazonS3Client(Credentials, RegionEndpoint.GetBySystemName(S3Region));
                }
                return _s3Client;
            }
        }
    }
}
