// Stand-in for Amazon.AWSConfigs of the AWS SDK for Unity: the global SDK setting that chooses the HTTP client. The
// value is dropped; the stand-in S3 client always makes its requests with System.Net.Http.
namespace Amazon
{
	public static class AWSConfigs
	{
		public enum HttpClientOption
		{
			UnityWebRequest
		}

		public static HttpClientOption HttpClient
		{
			set { }
		}
	}
}
