// Stand-in for Unity's WWW and WWWForm: http(s) through HttpClient (HTTP_PROXY applies), file:// from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal readonly Task task;
		volatile bool done;
		byte[] data = new byte[0];
		string err;
		Dictionary<string, string> respHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		AssetBundle bundle;
		Texture2D tex;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			// A file URL is read synchronously inside the constructor, so isDone is already true
			// on return, unlike Unity, where the load completes later.
			if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) { ReadFile(url); return; }
			task = Task.Run(() => Fetch(url, postData, headers));
		}

		void ReadFile(string url)
		{
			string path;
			try { path = new Uri(url).LocalPath; } catch (UriFormatException) { path = url.Substring(url.IndexOf(':') + 1).TrimStart('/'); path = "/" + path; }
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { err = "Couldn't open file " + path + " (" + e.GetType().Name + ")"; }
			done = true;
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{ req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
				using (var resp = await http.SendAsync(req).ConfigureAwait(false))
				{
					data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					respHeaders = hs;
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message; }
			finally { done = true; }
		}

		public string url { get; }
		public bool isDone => done;
		/// <summary>
		/// Progress in this stub jumps straight from 0 to 1 when the request ends, unlike Unity,
		/// which reports fractional progress while the download runs.
		/// </summary>
		public float progress => done ? 1f : 0f;
		public float uploadProgress => done ? 1f : 0f;
		public int bytesDownloaded => done ? data.Length : 0;
		public string error => done ? err : null;
		public byte[] bytes => done ? data : new byte[0];
		public int size => bytes.Length;
		public string text { get { if (!done) return ""; using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd(); } }
		public Dictionary<string, string> responseHeaders => done ? respHeaders : new Dictionary<string, string>();
		public Texture2D texture { get { if (tex == null && done) { tex = new Texture2D(2, 2); tex.LoadImage(data); } return tex ?? new Texture2D(2, 2); } }
		public Texture2D textureNonReadable => texture;
		public void LoadImageIntoTexture(Texture2D t) { if (done) t.LoadImage(data); }
		public AssetBundle assetBundle { get { if (bundle == null && done && err == null) bundle = AssetBundle.LoadFromMemory(data); return bundle; } }
		/// <summary>
		/// Each call returns a new empty clip named after the URL, and the downloaded bytes are
		/// never decoded, unlike Unity, which builds the clip from the data.
		/// </summary>
		public AudioClip audioClip => new AudioClip { name = url };
		public AudioClip GetAudioClip(bool threeD = false) => audioClip;
		/// <summary>
		/// Dispose does nothing in this stub, unlike Unity, where disposing aborts the request and
		/// frees it.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		/// <summary>
		/// The Encoding argument is ignored here and in UnEscapeURL below, unlike Unity, which uses
		/// it.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) => WebUtility.UrlEncode(s);
		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
		public static string UnEscapeURL(string s, Encoding e) => WebUtility.UrlDecode(s);
		/// <summary>
		/// The version is ignored and nothing is cached in this stub, unlike Unity, which keeps a
		/// versioned cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		readonly string boundary = "----UnityBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, string value, Encoding e) => AddField(fieldName, value);
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
			=> files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		public Dictionary<string, string> headers => new Dictionary<string, string>
		{
			{ "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"" }
		};
		public byte[] data
		{
			get
			{
				if (files.Count == 0) return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
				var ms = new MemoryStream();
				void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
				foreach (var f in fields) W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (var f in files)
				{
					W("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
					ms.Write(f.Item2, 0, f.Item2.Length); W("\r\n");
				}
				W("--" + boundary + "--\r\n");
				return ms.ToArray();
			}
		}
	}
}
