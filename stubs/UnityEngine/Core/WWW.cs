// Stand-in for the Unity engine: WWW and WWWForm, doing real HTTP with HttpClient (cookies kept).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts each request through one shared HttpClient and cookie container as soon as the WWW is
	/// built, as a POST when there is body data, and counts the requests in flight so that the
	/// player can wait for their answers between frames.
	/// </summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public IList<KeyValuePair<string, string>> fields { get { return m_fields; } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", m_fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>The cookies every request shares, as the device's web stack keeps them.</summary>
		public static readonly CookieContainer Cookies = new CookieContainer();
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, UseCookies = true }) { Timeout = TimeSpan.FromSeconds(60) };

		static int s_inFlight;
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		Dictionary<string, string> m_headers = new Dictionary<string, string>();

		public string url { get; private set; }

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
			: this(url, postData, headers?.Cast<DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value?.ToString())) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			System.Threading.Interlocked.Increment(ref s_inFlight);
			m_task = Send(url, postData, headers).ContinueWith(t => System.Threading.Interlocked.Decrement(ref s_inFlight));
		}

		/// <summary>
		/// Waits (up to the time given) for the answers of the requests in flight, so that the player's
		/// frames, which run faster than real time, see each answer within a frame of it being sent.
		/// </summary>
		public static void WaitForInFlight(TimeSpan most)
		{
			var end = DateTime.UtcNow + most;
			while (System.Threading.Volatile.Read(ref s_inFlight) > 0 && DateTime.UtcNow < end) System.Threading.Thread.Sleep(1);
		}

		async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null)
						{
							req.Content.Headers.Remove("Content-Type");
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (var resp = await s_client.SendAsync(req).ConfigureAwait(false))
				{
					m_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					m_headers = hs;
					if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.InnerException?.Message ?? e.Message;
			}
		}

		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_bytes) : string.Empty; } }
		/// <summary>
		/// Always a new blank 2x2 texture, not the downloaded image that Unity decodes.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public AssetBundle assetBundle { get { return isDone && m_error == null ? new AssetBundle() : null; } }

		/// <summary>Waits for the answer (for callers outside a coroutine).</summary>
		public void Wait() { try { m_task.Wait(); } catch (AggregateException) { } }
		public void Dispose() { }

		/// <summary>
		/// Ignores the version and caches nothing, unlike Unity, which keeps the download in a
		/// cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}
}
