// Stand-in for the Unity engine: WWW over real HTTP (System.Net.Http, run in the background; file://
// urls read the file) and WWWForm (empty and urlencoded, or multipart/form-data once binary data is added).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		sealed class Part
		{
			public string Name, FileName, MimeType;
			public byte[] Data;
		}

		readonly List<Part> m_parts = new List<Part>();
		readonly string m_boundary = "----" + Guid.NewGuid().ToString("N");
		bool m_multipart;

		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_multipart = true;
			m_parts.Add(new Part { Name = fieldName, Data = contents ?? new byte[0], FileName = fileName ?? fieldName + ".dat", MimeType = mimeType ?? "application/octet-stream" });
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = m_multipart ? "multipart/form-data; boundary=" + m_boundary : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream s = new MemoryStream();
				if (!m_multipart)
					return s.ToArray();
				foreach (Part p in m_parts)
				{
					string head = "--" + m_boundary + "\r\nContent-Type: " + p.MimeType + "\r\nContent-Disposition: form-data; name=\"" + p.Name + "\""
						+ (p.FileName != null ? "; filename=\"" + p.FileName + "\"" : "") + "\r\n\r\n";
					byte[] hb = Encoding.UTF8.GetBytes(head);
					s.Write(hb, 0, hb.Length);
					s.Write(p.Data, 0, p.Data.Length);
					s.Write(new byte[] { 13, 10 }, 0, 2);
				}
				byte[] end = Encoding.UTF8.GetBytes("--" + m_boundary + "--\r\n");
				s.Write(end, 0, end.Length);
				return s.ToArray();
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		volatile bool m_isDone;
		byte[] m_bytes = new byte[0];
		string m_error;
		Texture2D m_texture;

		public WWW(string url) : this(url, (byte[])null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Task.Run(() => Fetch(url, postData, headers));
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile)
				{
					m_bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				// This machine's network is loopback only: other hosts answer with an error, uncontacted.
				if (!uri.IsLoopback)
				{
					m_error = "Could not resolve host: " + uri.Host;
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (HttpResponseMessage response = await s_client.SendAsync(request, m_cancel.Token))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync(m_cancel.Token);
					if (!response.IsSuccessStatusCode)
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
			finally
			{
				m_isDone = true;
			}
		}

		public bool isDone { get { return m_isDone; } }
		public string error { get { return m_isDone ? m_error : null; } }
		public byte[] bytes { get { return m_isDone ? m_bytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Always null in this stub. Unity builds an AssetBundle from the downloaded bytes instead.
		/// </summary>
		public AssetBundle assetBundle { get { return null; } }

		public Texture2D texture
		{
			get
			{
				if (!m_isDone)
					return null;
				// The first read after the download finishes decodes m_bytes once, and every later
				// read returns that same Texture2D. Unity allocates a new Texture2D on each read
				// of texture.
				if (m_texture == null)
				{
					m_texture = new Texture2D(2, 2);
					m_texture.LoadImage(m_bytes);
				}
				return m_texture;
			}
		}

		public void Dispose() { m_cancel.Cancel(); }

		/// <summary>
		/// In this stub the version is ignored and nothing is cached, so each call starts a plain
		/// new download. Unity keeps the download in its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null)
				return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
