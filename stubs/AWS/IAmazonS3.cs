// Stand-in for Amazon.S3.IAmazonS3 of the AWS SDK for Unity 3.x: the S3 client interface, with the one call the
// game makes, in the SDK's callback style.
using Amazon.Runtime;
using Amazon.S3.Model;

namespace Amazon.S3
{
	public interface IAmazonS3
	{
		/// <summary>Reads an object; the callback runs later, on the game's main loop.</summary>
		void GetObjectAsync(GetObjectRequest request, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AsyncOptions options = null);
	}
}
