using UnityEngine;

// Demos the interface to Offers.
public class OffersManager : MonoBehaviour
{
	/// <summary>
	/// Wires the Offers SDK callbacks and starts its session once, gating game input while offers
	/// are shown.
	/// </summary>
	private bool preCOPPA = false;					// Whether pre-COPPA compliance mode is enabled

	bool useCustomSkin = false;
	private bool canShowUI = false; 

	/// <summary>
	/// Static so other scripts can check it; false while the offers UI is released, true again once
	/// it closes.
	/// </summary>
	public static bool inputEnabled;

	private static bool first_time = true;
	
	private int selGridInt = 0;
	private string[] selStrings = new string[]{"Compliant", "Sensitive", "Gated"};
	
	private void Awake()
	{//register delegates for Offers
        inputEnabled = true;
        // Callbacks are looked up by object name, so this GameObject must be named "OffersManager"
        // for them to arrive.
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OC_DRAWING_SHOULD_PAUSE,
            "OffersManager", "OnPauseDrawing");
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OC_DRAWING_SHOULD_RESTART,
            "OffersManager", "OnRestartDrawing");
        Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OC_OFFERS_RELEASED,
            "OffersManager", "OnOffersReleased");
		Offers.registerForOffersNotification(Offers.OffersCallbackIdentifier.OC_OFFERS_CLOSED,
                                             "OffersManager", "OnOffersClosed");
	}
    void Start()
    {
        // Static flag so the session is set up only once per run, even if this scene loads again.
        if (first_time)
        {
            Offers.initialiseOffersSession("universal", Offers.OffersInterfaceOrientationMask.OI_LANDSCAPE_ONLY,
                                           Offers.OffersAndroidStoreType.OA_GOOGLE_PLAY);
            Offers.setOffersFrameInterval(Offers.OffersUIFrameInterval.OF_FRAME_INTERVAL_60);
            Offers.setOffersUpdateMethod(Offers.OffersUIUpdateMethod.UIUPDATE_HEARTBEAT);
            Offers.activateOffersUI(Offers.OffersCornerToDisplayFrom.OC_BOTTOMRIGHT_CORNER);
            first_time = false;
        }
    }

    //Notification called when an offer-wall is launched
    public void OnPauseDrawing(string message)
    {
        Debug.Log("[OffersManager] OnPauseDrawing message received");
    }

    //Notification called when an offer-wall is finished
    public void OnRestartDrawing(string message)
    {
        Debug.Log("[OffersManager] OnRestartDrawing message received");
    }

    //Notification called when an new version of Offers is available
    public void OnInstalledVersionDiffers(string message) 
    {
        Debug.Log("[OffersManager] OnInstalledVersionDiffers message received");
        Debug.Log(message);
    }

    //Notification called when offers are released
    public void OnOffersReleased(string message)
    {
        Debug.Log("[OffersManager] OnOffersReleased message received");
        // Stays false until OnOffersClosed arrives.
        inputEnabled = false;
    }

    //Notification called when offers are closed
    public void OnOffersClosed(string message)
    {
        Debug.Log("[OffersManager] OnOffersClosed message received");
        inputEnabled = true;
    }

}
