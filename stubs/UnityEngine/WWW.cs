// Stand-in for the Unity engine: a download of an http or file URL that runs in the background.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = url.StartsWith("file://")
				? Task.Run(() => System.IO.File.ReadAllBytes(new System.Uri(url).LocalPath))
				: client.GetByteArrayAsync(url);
		}

		public bool isDone { get { return download.IsCompleted; } }

		/// <summary>Why the download failed, or null when it succeeded.</summary>
		public string error
		{
			get
			{
				if (!download.IsCompleted || download.IsCompletedSuccessfully)
					return null;
				return download.IsCanceled ? "cancelled" : download.Exception.GetBaseException().Message;
			}
		}

		/// <summary>The downloaded image, or null when the download failed or is not an image.</summary>
		public Texture2D texture
		{
			get { return download.IsCompletedSuccessfully ? Texture2D.FromPng(download.Result) : null; }
		}

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
