// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): HTTP via HttpClient, completed in the frame loop.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			Success = 1, ConnectionError, ProtocolError
		}

		/// <summary>
		/// The shared client gives up after HttpClient's default 100 seconds; Unity's requests have
		/// no timeout unless one is set.
		/// </summary>
		private static readonly HttpClient _client = new();
		private readonly CancellationTokenSource _cancel = new();
		private readonly string _url, _method;
		private HttpContent _content;
		internal Task<(long, string, string)> _task;
		internal bool _disposed;

		public UnityWebRequest(string url, string method)
		{
			_url = url;
			_method = method;
		}

		public DownloadHandler downloadHandler { get; set; } = new();
		public Result result { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }

		public static UnityWebRequest Post(string uri, string postData, string contentType)
		{
			var content = new StringContent(postData ?? "");
			content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
			return new UnityWebRequest(uri, "POST") { _content = content };
		}

		public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s);

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			_task = Send();
			var operation = new UnityWebRequestAsyncOperation(this);
			Host._requests.Add(operation);
			return operation;
		}

		public void Dispose()
		{
			_disposed = true;
			_cancel.Cancel();
		}

		internal void Finish()
		{
			(responseCode, downloadHandler.text, error) = _task.Result;
			result = error == null ? Result.Success : responseCode == 0 ? Result.ConnectionError : Result.ProtocolError;
		}

		private async Task<(long, string, string)> Send()
		{
			try
			{
				using var message = new HttpRequestMessage(new HttpMethod(_method), _url) { Content = _content };
				using var response = await _client.SendAsync(message, _cancel.Token);
				var code = (long)response.StatusCode;
				return (code, await response.Content.ReadAsStringAsync(), code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null);
			}
			catch (Exception e)
			{
				return (0, null, e.Message);
			}
		}
	}
}
