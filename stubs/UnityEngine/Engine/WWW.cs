// Stand-in for UnityEngine.WWW (Unity 4 engine API): fetches a local path or file:// URL at once,
// and an http(s) URL in the background; a coroutine may wait on it.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		byte[] data;
		string err;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://")) { task = http.GetByteArrayAsync(url); return; }
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { err = "Couldn't open file " + path + ": " + e.Message; }
		}

		public string url { get; private set; }
		public bool isDone { get { return task == null || task.IsCompleted; } }
		public string error { get { Finish(); return err; } }
		public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }

		void Finish()
		{
			if (task == null || data != null || err != null) return;
			try { data = task.GetAwaiter().GetResult(); }
			catch (Exception e) { err = e.Message; }
		}
	}
}
