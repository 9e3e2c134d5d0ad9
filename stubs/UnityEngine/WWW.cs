// Stand-in for Unity's WWW: a real HTTP GET, run in the background while the game polls isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		private readonly Task<(string text, string error)> request;

		public WWW(string url)
		{
			this.url = url;
			Console.WriteLine("[WWW] GET " + url);
			request = Get(url);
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

		public string url { get; }

		public bool isDone
		{
			get { return request.IsCompleted; }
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
