// Stand-in for Amazon S3 and the app-settings server: a loopback HTTP server on 127.0.0.1 that answers
// GET /<path> with the file <root>/<path>. Point the game at it with CROSSWORD_S3_URL=<the address Start returns>.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace S3Server
{
	public static class LocalS3
	{
		private static readonly object gate = new object();
		private static string address;

		/// <summary>The repository's stubs/S3 folder, found by walking up from the program's folder.</summary>
		public static string Root
		{
			get
			{
				for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				{
					string candidate = Path.Combine(dir.FullName, "stubs", "S3");
					if (Directory.Exists(candidate))
						return candidate;
				}
				throw new DirectoryNotFoundException("No stubs/S3 folder above " + AppContext.BaseDirectory);
			}
		}

		/// <summary>Starts the server once per process and returns its address, e.g. http://127.0.0.1:40123.</summary>
		public static string Start(string root)
		{
			lock (gate)
			{
				if (address != null)
					return address;
				string fullRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				var free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				int port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				new Thread(() => Serve(listener, fullRoot)) { IsBackground = true, Name = "LocalS3" }.Start();
				address = "http://127.0.0.1:" + port;
				return address;
			}
		}

		private static void Serve(HttpListener listener, string root)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context.Request, context.Response, root);
				}
				catch (Exception)
				{
					context.Response.Abort();
				}
			}
		}

		/// <summary>200 with the file's bytes, 404 for a missing file or a path outside the root, 405 for other methods.</summary>
		private static void Answer(HttpListenerRequest request, HttpListenerResponse response, string root)
		{
			string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/')));
			bool found = path.StartsWith(root, StringComparison.Ordinal) && File.Exists(path);
			response.StatusCode = request.HttpMethod != "GET" ? 405 : found ? 200 : 404;
			if (response.StatusCode == 200)
			{
				byte[] bytes = File.ReadAllBytes(path);
				response.ContentType = path.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "application/json" : "application/octet-stream";
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			response.Close();
		}
	}
}
