// Stand-in for the Unity engine's WWW and WWWForm (not the engine itself): GET and multipart POST
// through HttpClient, which honours HTTP_PROXY, and file:// from disk. error is null on success and
// set on a failure or an HTTP error status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();
		public void AddField(string fieldName, string value) { content.Add(new StringContent(value ?? string.Empty), fieldName); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			var part = new ByteArrayContent(contents);
			part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, Path.GetFileName(fileName));
		}
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// A request fails with an error after 30 seconds here; Unity's WWW has no timeout.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<(byte[] bytes, string error)> request;
		public readonly string url;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Fetch(url, form);
		}

		static async Task<(byte[], string)> Fetch(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.Ordinal))
					return (await File.ReadAllBytesAsync("/" + url.Substring(7).TrimStart('/')), null);
				using (HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.content))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e) { return (new byte[0], e.Message); }
		}

		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 to 1 here, while Unity reports fractional download progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return request.Result.error; } }
		public byte[] bytes { get { return request.Result.bytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (texture.LoadImage(bytes)) texture.name = Path.GetFileName(url);
		}
		public void Dispose() { }
	}
}
