// Stand-in for Amazon.CognitoIdentity.CognitoAWSCredentials of the AWS SDK: credentials from a Cognito identity
// pool. No identity is ever fetched, so the pool id and region are not used.
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : AWSCredentials
	{
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
		}
	}
}
