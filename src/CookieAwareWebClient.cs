using System;
using System.Net;

/// <summary>
/// A WebClient that keeps the server's cookies (the session) in the given container.
/// </summary>
public class CookieAwareWebClient : WebClient
{
	readonly CookieContainer container;

	public CookieAwareWebClient(CookieContainer container)
	{
		this.container = container;
	}

	protected override WebRequest GetWebRequest(Uri address)
	{
		WebRequest request = base.GetWebRequest(address);
		HttpWebRequest http = request as HttpWebRequest;
		if (http != null)
			http.CookieContainer = container;
		return request;
	}
}
