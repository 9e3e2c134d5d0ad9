// Stand-in for Unity's WWW: a real HTTP GET, run in the background while the game polls isDone. An S3 address is
// sent to the local S3 stand-in named by the environment variable CROSSWORD_S3_URL, never to the internet. As on a
// device, a request is never done in the frame that made it, however fast the answer comes.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		private readonly Task<(string text, string error)> request;
		private readonly int frame = Time.frameCount;

		private const string S3Address = "https://s3.amazonaws.com/";

		public WWW(string url)
		{
			Console.WriteLine("[WWW] GET " + url);
			string s3 = Environment.GetEnvironmentVariable("CROSSWORD_S3_URL");
			if (url.StartsWith(S3Address, StringComparison.Ordinal))
			{
				url = string.IsNullOrEmpty(s3) ? null : s3.TrimEnd('/') + "/" + url.Substring(S3Address.Length);
			}
			request = url == null ? System.Threading.Tasks.Task.FromResult((string.Empty, "CROSSWORD_S3_URL is not set")) : Get(url);
			Player.WaitForBeforeNextFrame(request);
		}

		private static async Task<(string, string)> Get(string url)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
				{
					string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				return (string.Empty, e.Message);
			}
		}

		public bool isDone
		{
			get { return request.IsCompleted && Time.frameCount > frame; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		public string text
		{
			get { return isDone ? request.Result.text : string.Empty; }
		}

		public string error
		{
			get { return isDone ? request.Result.error : null; }
		}

		/// <summary>Form-encodes a string: a space becomes "+".</summary>
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public void Dispose()
		{
		}
	}
}
