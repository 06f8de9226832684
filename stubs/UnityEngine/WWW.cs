// Stand-in for UnityEngine's WWW and WWWForm: real HTTP requests (HttpClient) that run in the
// background; a coroutine that yields a WWW resumes when it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
			files.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
		}

		// URL-encoded fields, or a multipart form when there is binary data.
		internal HttpContent Content()
		{
			if (files.Count == 0)
				return new FormUrlEncodedContent(fields);
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in fields)
				m.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
			foreach (KeyValuePair<string, byte[]> f in files)
				m.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
			return m;
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();

		volatile bool done;
		byte[] mBytes;
		string mError;

		public WWW(string url) : this(url, (HttpContent)null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.Content())
		{
		}

		// Posts the bytes as they are, as a URL-encoded form body.
		public WWW(string url, byte[] postData) : this(url, Raw(postData))
		{
		}

		WWW(string url, HttpContent content)
		{
			HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url);
			req.Content = content;
			Player.BeginWait();
			Task.Run(() => Fetch(req));
		}

		static HttpContent Raw(byte[] postData)
		{
			ByteArrayContent c = new ByteArrayContent(postData);
			c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			return c;
		}

		async Task Fetch(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage resp = await client.SendAsync(req))
				{
					mBytes = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode)
						mError = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			finally
			{
				done = true;
				Player.EndWait();
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? mError : null; } }
		public byte[] bytes { get { return done && mBytes != null ? mBytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public static string UnEscapeURL(string s)
		{
			return UnEscapeURL(s, Encoding.UTF8);
		}

		public static string UnEscapeURL(string s, Encoding e)
		{
			return HttpUtility.UrlDecode(s, e);
		}
	}
}
