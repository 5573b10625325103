// Stand-in for the Offers offer-wall ad service: it records the callbacks registered and the
// session calls. It shows no offers here, so it calls nothing back by itself; Notify plays the
// service's part for a host.
using System.Collections.Generic;
using UnityEngine;

public static class Offers
{
	public enum OffersCallbackIdentifier { OC_DRAWING_SHOULD_PAUSE, OC_DRAWING_SHOULD_RESTART, OC_OFFERS_RELEASED, OC_OFFERS_CLOSED }
	public enum OffersInterfaceOrientationMask { OI_LANDSCAPE_ONLY }
	public enum OffersAndroidStoreType { OA_GOOGLE_PLAY }
	public enum OffersUIFrameInterval { OF_FRAME_INTERVAL_60 }
	public enum OffersUIUpdateMethod { UIUPDATE_HEARTBEAT }
	public enum OffersCornerToDisplayFrom { OC_BOTTOMRIGHT_CORNER }

	/// <summary>Object name and method for each registered callback.</summary>
	public static readonly Dictionary<OffersCallbackIdentifier, string[]> registrations = new Dictionary<OffersCallbackIdentifier, string[]>();
	public static int sessionsStarted;

	static void Log(string call) { Debug.Log("[Offers] " + call); }

	public static void registerForOffersNotification(OffersCallbackIdentifier id, string objectName, string method)
	{
		registrations[id] = new[] { objectName, method };
		Log("register " + id + " -> " + objectName + "." + method);
	}

	public static void initialiseOffersSession(string appId, OffersInterfaceOrientationMask orientation, OffersAndroidStoreType store)
	{
		sessionsStarted++;
		Log("session " + appId + " " + orientation + " " + store);
	}

	public static void setOffersFrameInterval(OffersUIFrameInterval interval) { Log("frame interval " + interval); }
	public static void setOffersUpdateMethod(OffersUIUpdateMethod method) { Log("update method " + method); }
	public static void activateOffersUI(OffersCornerToDisplayFrom corner) { Log("activate UI " + corner); }

	/// <summary>Sends a registered callback to its object, as the service does.</summary>
	public static void Notify(OffersCallbackIdentifier id, string message)
	{
		string[] target;
		GameObject go;
		if (registrations.TryGetValue(id, out target) && (go = GameObject.Find(target[0])) != null)
			go.SendMessage(target[1], message);
	}
}
