using UnityEngine;

public class LabelLocalization : MonoBehaviour 
{
	private UILabel label;
	private string key;
	
	// Use this for initialization
	void Start () 
	{
		label = GetComponent<UILabel>();
		// The text set on the label in the editor is the translation key.
		key = label.text;
		label.text = LocaleManager.getLiteral(key);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Re-translate during the second after web data loads, so newly loaded literals replace
		// the old ones.
		if(Time.realtimeSinceStartup - WebConnection.last_loaded_time < 1.0f)
			label.text = LocaleManager.getLiteral(key);
	}
}
