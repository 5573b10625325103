// Stand-in for the analytics plug-in: says what it would track.
public static class mobileIntegration
{
	public static void trackPageView(string page) { UnityEngine.Debug.Log("[mobileIntegration] page view " + page); }
}
