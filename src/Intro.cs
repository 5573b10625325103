using UnityEngine;

public class Intro : MonoBehaviour {

	public GUIStyle gui;
	
	private bool started;
	public static bool show_video = false;
	
	void Awake()
	{
		// The locale is loaded in Awake so that Start and OnGUI can already look up literals.
		LocaleManager.loadCurrentLocale();
	}
	
	void Start () 
	{
		mobileIntegration.trackPageView(Application.loadedLevelName);
		
		if(LocaleManager.isUnicode)
			gui.font = ChineseFontLoader.GetInstance().font_unicode;
		
		// Quality tiers by screen width: up to 800 uses level 0, up to 1280 uses level 1, and
		// wider uses level 2.
		if (Screen.width <= 800)
			QualitySettings.SetQualityLevel(0);
		else if (Screen.width <= 1280)
			QualitySettings.SetQualityLevel(1);
		else 
			QualitySettings.SetQualityLevel(2);
		
		// Font size scales with width, 24 at 800 px, e.g. 1600 px gives 48.
		gui.fontSize = (int) Mathf.Round(Screen.width * 24.0f/800.0f);
	}
	
	void Update() 
    {
		// Runs once, on the first frame, so the loading label is drawn while the menu loads; not
		// while the expansion data is missing, so its message stays.
		if(!started && !GPlayDownloader.downloading)
		{
			started = true;
			WebConnection.prefillCache();
			
			if (show_video)
			{
				show_video = false;
			}
			
			if(!Application.isLoadingLevel)
				Application.LoadLevel("main_menu");
		}
		
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(0, Screen.height * 0.85f, Screen.width, Screen.height * 0.1f), LocaleManager.getLiteral("loading"), gui);
	}
}
