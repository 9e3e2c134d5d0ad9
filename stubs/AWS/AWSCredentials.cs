// Stand-in for Amazon.Runtime.AWSCredentials of the AWS SDK: the base type of the credentials a client is made with.
// Nothing is signed here, so it has no members.
namespace Amazon.Runtime
{
	public abstract class AWSCredentials
	{
	}
}
