// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through .NET's HttpClient, which goes through the proxy
// that http_proxy names (the start points it at the game server stand-in on 127.0.0.1).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }

		internal HttpContent Content()
		{
			if (files.Count == 0)
				return new FormUrlEncodedContent(fields);
			MultipartFormDataContent multi = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in fields)
				multi.Add(new StringContent(f.Value), f.Key);
			foreach (Tuple<string, byte[], string, string> f in files)
			{
				ByteArrayContent bytes = new ByteArrayContent(f.Item2);
				bytes.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
				multi.Add(bytes, f.Item1, f.Item3);
			}
			return multi;
		}
	}

	public class WWW
	{
		static HttpClient client;
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string failure;
		bool finished;
		public readonly string url;

		static HttpClient Client()
		{
			if (client != null)
				return client;
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			HttpClientHandler handler = new HttpClientHandler();
			if (!string.IsNullOrEmpty(proxy))
			{
				handler.Proxy = new WebProxy(proxy);
				handler.UseProxy = true;
			}
			client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) };
			return client;
		}

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				request = form == null ? Client().GetAsync(url) : Client().PostAsync(url, form.Content());
			}
			catch (Exception e)
			{
				failure = e.Message;
				finished = true;
			}
		}

		// The reply is awaited here, so a request is answered within the frame that asks for it.
		void Finish()
		{
			if (finished)
				return;
			finished = true;
			try
			{
				HttpResponseMessage r = request.GetAwaiter().GetResult();
				body = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode)
					failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		/// <summary>
		/// Blocks until the reply arrives and then always reports done, with progress always 1,
		/// whereas Unity's WWW returns at once and reports false and partial progress while the
		/// download runs.
		/// </summary>
		public bool isDone { get { Finish(); return true; } }
		public float progress { get { Finish(); return 1f; } }
		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
		public string text { get { Finish(); return body == null ? "" : Encoding.UTF8.GetString(body); } }
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(4, 4);
				LoadImageIntoTexture(tex);
				return tex;
			}
		}
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}
}
