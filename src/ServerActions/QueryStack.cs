using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CustomDataTypes;
using UnityEngine;

namespace ServerActions
{
	/// <summary>
	/// The HTTP transport of ServerActions. Requests (JSON text, POSTed) and file downloads (GET)
	/// go out one at a time, in the order they were given, on the coroutines of EndBlockScript.
	/// Each reply goes to the callback set with SetCallback, with the request's key and URL; a
	/// request that fails is answered with an ERROR reply that carries the request in "data".
	/// </summary>
	public class QueryStack
	{
		private class Query
		{
			public string url;

			public string payload;

			public int key;

			public string file;

			public Action<string, string> fileCallback;
		}

		private Queue<Query> queries = new Queue<Query>();

		private Action<int, string, string> callback;

		private bool isRunning = false;

		// The EndBlockScript running the queue; a new one (MainInit makes it when the old one is gone)
		// starts the queue again.
		private EndBlockScript host;

		public void InitQueryStack()
		{
			this.queries.Clear();
			this.isRunning = false;
		}

		public void SetCallback(Action<int, string, string> callback)
		{
			this.callback = callback;
		}

		public void SendRequest(JSON data, string url, int key)
		{
			this.SendRequest(data.serialized, url, key);
		}

		public void SendRequest(string payload, string url, int key = -1)
		{
			this.Add(new Query
			{
				url = (url != null) ? url : Config.url,
				payload = payload,
				key = key
			});
		}

		public void GetFile(string baseUrl, string file, Action<string, string> callback)
		{
			this.Add(new Query
			{
				url = baseUrl + file,
				file = file,
				fileCallback = callback
			});
		}

		private void Add(Query query)
		{
			this.queries.Enqueue(query);
			if ((!this.isRunning || this.host == null) && EndBlockScript.instance != null)
			{
				this.isRunning = true;
				this.host = EndBlockScript.instance;
				this.host.StartCoroutine(this.Run());
			}
		}

		private IEnumerator Run()
		{
			while (this.queries.Count > 0)
			{
				Query query = this.queries.Dequeue();
				WWW www = (query.fileCallback != null) ? new WWW(query.url) : new WWW(query.url, Encoding.UTF8.GetBytes(query.payload));
				yield return www;
				// A callback that throws is logged, so the queries after it still go out.
				try
				{
					this.Answer(query, www);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			this.isRunning = false;
		}

		private void Answer(Query query, WWW www)
		{
			if (query.fileCallback != null)
			{
				query.fileCallback(string.IsNullOrEmpty(www.error) ? www.text : string.Empty, query.file);
			}
			else if (this.callback != null)
			{
				string reply = www.text;
				if (!string.IsNullOrEmpty(www.error))
				{
					JSON error = new JSON();
					error[Config.Parameters.result] = "ERROR";
					error["error"] = www.error;
					error[Config.Parameters.data] = new JSON
					{
						serialized = query.payload
					};
					reply = error.serialized;
				}
				this.callback(query.key, reply, query.url);
			}
		}
	}
}
