// Stand-in for Amazon.S3.AmazonS3Client of the AWS SDK for Unity 3.x: GetObjectAsync really GETs
// <base>/<bucket>/<key> over HTTP, where <base> is the environment variable CROSSWORD_S3_URL (the local S3 stand-in,
// stubs/S3Server). Without it the call fails; the internet is never called. The request runs in the background and
// the callback runs on the game's main loop, from a coroutine of the global Task.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using Amazon.Runtime;
using Amazon.S3.Model;

namespace Amazon.S3
{
	public class AmazonS3Client : IAmazonS3
	{
		private const string BaseAddressVariable = "CROSSWORD_S3_URL";
		private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		public AmazonS3Client(AWSCredentials credentials, RegionEndpoint region)
		{
		}

		public void GetObjectAsync(GetObjectRequest request, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback, AsyncOptions options = null)
		{
			Console.WriteLine("[S3] GET " + request.BucketName + "/" + request.Key);
			string baseAddress = Environment.GetEnvironmentVariable(BaseAddressVariable);
			System.Threading.Tasks.Task<AmazonServiceResult<GetObjectRequest, GetObjectResponse>> download = string.IsNullOrEmpty(baseAddress)
				? System.Threading.Tasks.Task.FromResult(Failure(new InvalidOperationException(BaseAddressVariable + " is not set, so S3 object " + request.BucketName + "/" + request.Key + " cannot be read")))
				: Get(baseAddress.TrimEnd('/') + "/" + Escape(request.BucketName) + "/" + Escape(request.Key), request);
			UnityEngine.Player.WaitForBeforeNextFrame(download);
			new global::Task(Deliver(download, callback));
		}

		private static string Escape(string path)
		{
			return string.Join("/", (path ?? string.Empty).Split('/').Select(Uri.EscapeDataString));
		}

		private static async System.Threading.Tasks.Task<AmazonServiceResult<GetObjectRequest, GetObjectResponse>> Get(string url, GetObjectRequest request)
		{
			try
			{
				using (HttpResponseMessage response = await http.GetAsync(url).ConfigureAwait(false))
				{
					if (!response.IsSuccessStatusCode)
					{
						return Failure(new Exception("S3 GET " + request.BucketName + "/" + request.Key + " failed: " + (int)response.StatusCode + " " + response.ReasonPhrase));
					}
					byte[] bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var result = new GetObjectResponse { ResponseStream = new MemoryStream(bytes, false) };
					return new AmazonServiceResult<GetObjectRequest, GetObjectResponse>(result, null);
				}
			}
			catch (Exception e)
			{
				return Failure(new Exception("S3 GET " + request.BucketName + "/" + request.Key + " failed: " + e.Message, e));
			}
		}

		private static AmazonServiceResult<GetObjectRequest, GetObjectResponse> Failure(Exception exception)
		{
			return new AmazonServiceResult<GetObjectRequest, GetObjectResponse>(null, exception);
		}

		/// <summary>Waits frame by frame (at least one) for the background request, then calls back on the main loop.</summary>
		private static IEnumerator Deliver(System.Threading.Tasks.Task<AmazonServiceResult<GetObjectRequest, GetObjectResponse>> download, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback)
		{
			do
			{
				yield return null;
			}
			while (!download.IsCompleted);
			if (callback != null)
			{
				callback(download.Result);
			}
		}
	}
}
