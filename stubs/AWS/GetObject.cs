// Stand-in for Amazon.S3.Model.GetObjectRequest and GetObjectResponse of the AWS SDK: which object to read (bucket
// and key) and the object's bytes.
using System.IO;

namespace Amazon.S3.Model
{
	public class GetObjectRequest
	{
		public string BucketName { get; set; }

		public string Key { get; set; }
	}

	public class GetObjectResponse
	{
		/// <summary>The object's bytes, read from the start.</summary>
		public Stream ResponseStream { get; set; }
	}
}
